/*
 * Picks a border colour from the application resources based on a bool. True gives
 * PrimaryDarkColor, while false or null both give PrimaryDarkBlueColor. Converting back is not
 * supported.
 */
using System;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Binding border color light and Dark to change based on selection
    /// </summary>
    public class BorderColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // Any non-null value is unboxed as bool, so a value of another type throws
                // InvalidCastException instead of falling back.
                if ((bool)value)
                {
                    return (Color)Application.Current.Resources["PrimaryDarkColor"];
                }
                return (Color)Application.Current.Resources["PrimaryDarkBlueColor"];
            }
            return (Color)Application.Current.Resources["PrimaryDarkBlueColor"];
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
