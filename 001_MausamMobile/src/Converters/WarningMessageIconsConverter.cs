using System;
using System.Globalization;
using Mausam.Mobile.Models;
using Xamarin.Forms;

namespace Mausam.Mobile.Converters
{
    /// <summary>
    /// Fills the layout given as the parameter with one icon per message of a district warning
    /// ("warning_&lt;WarningMessageId&gt;") and tells whether any icon was added.
    /// </summary>
    public class WarningMessageIconsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var layout = parameter as StackLayout;
            layout?.Children.Clear();
            if (!(value is DistrictWarningModel warning) || warning.WarningMessageList == null)
            {
                return false;
            }
            foreach (var message in warning.WarningMessageList)
            {
                layout?.Children.Add(new Image
                {
                    Aspect = Aspect.AspectFit,
                    HeightRequest = 25,
                    WidthRequest = 25,
                    Source = $"warning_{message.WarningMessageId}"
                });
            }
            return warning.WarningMessageList.Count > 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
