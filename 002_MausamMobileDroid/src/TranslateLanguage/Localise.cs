/*
 * Implements the shared ILocalize contract on Android. SetLocale changes the formatting and
 * resource culture of the calling thread only. GetCurrentCultureInfo builds a culture from a
 * language name and, when the name is unknown, logs the error and returns null, so callers must
 * handle null.
 */
using System;
using System.Globalization;
using Java.Util;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.TranslateLanguage;
using static Android.Text.StaticLayout;

namespace Mausam.Mobile.Droid.TranslateLanguage
{
    public class Localise : ILocalize
    {
        public void SetLocale(CultureInfo ci)
        {
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            System.Threading.Thread.CurrentThread.CurrentUICulture = ci;
            Console.WriteLine("CurrentCulture set: " + ci.Name);
        }

        public CultureInfo GetCurrentCultureInfo(string Language)
        {
            var androidLocale = Locale.Default;

            System.Globalization.CultureInfo ci = null;
            try
            {
                ci = new CultureInfo(Language);
            }
            catch (CultureNotFoundException cnfEx)
            {
                cnfEx.Write();
            }
            return ci;
        }
    }
}
