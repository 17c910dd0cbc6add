// Stand-in for Xamarin.Essentials' Launcher, Vibration and Email: the phone shows what they ask for (DeviceState.Shown).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(string uri)
        {
            DeviceState.Show($"Launcher: opens {uri}");
            return Task.CompletedTask;
        }
    }

    public static class Vibration
    {
        public static void Vibrate(TimeSpan duration)
        {
            DeviceState.Show($"Vibration: {duration.TotalMilliseconds} ms");
        }
    }

    public static class Email
    {
        /// <summary>Opens the mail composer with the draft; nothing is sent.</summary>
        public static Task ComposeAsync(EmailMessage message)
        {
            DeviceState.Show($"Email: to {string.Join(", ", message.To ?? Enumerable.Empty<string>())}, subject \"{message.Subject}\": {message.Body}");
            return Task.CompletedTask;
        }
    }

    public class EmailMessage
    {
        public string Subject { get; set; }

        public string Body { get; set; }

        public List<string> To { get; set; }
    }
}
