using System;
using System.Globalization;
using Mausam.Mobile.GlobalHelpers;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Turns a date into its day name ("Monday"), in the user's preferred language.
    /// </summary>
    public class DayOfWeekStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime date))
            {
                return string.Empty;
            }
            // The preferred language decides the names, as it does for the dates beside them; with
            // none chosen yet the binding's culture is used.
            var language = Singleton.Instanance.UserDetailsModel?.PreferredLanguage;
            return date.ToString("dddd", string.IsNullOrEmpty(language) ? culture : new CultureInfo(language));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
