using System;
using System.Globalization;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Turns a forecast's image number into the name of its weather icon: 0 gives "n00h", 27 gives
    /// "n27h" (the icons the Android head ships as n00h to n39h).
    /// </summary>
    public class ForecastWeatherImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is int imageNo && imageNo >= 0 ? $"n{imageNo:00}h" : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
