/*
 * Opens the device's email composer, prefilled with a subject, body and recipients.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Mausam.Mobile.Droid.Helpers
{
    public class EmailTest
    {
        public async Task SendEmail(string subject, string body, List<string> recipients)
        {
            try
            {
                var message = new EmailMessage
                {
                    Subject = subject,
                    Body = body,
                    To = recipients,
                };
                // Every exception, including an unsupported-feature one, is swallowed, so the
                // returned task completes normally even if no composer opened.
                await Email.ComposeAsync(message);
            }
            catch (FeatureNotSupportedException fbsEx)
            {

            }
            catch (Exception ex)
            {

            }
        }
    }
}
