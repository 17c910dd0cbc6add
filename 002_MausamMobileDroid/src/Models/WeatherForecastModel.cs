/*
 * Turns one forecast day from the service into display fields: the date in a long and a short
 * pattern for the language in AndroidConstants.SelectedLanguage, a combined temperature label, the
 * forecast text and an image number. The constructor reads ForeCastDate.Value and ImageNo.Value,
 * so a day missing either throws InvalidOperationException.
 */
using Android.Graphics;
using Mausam.Mobile.Droid.Helpers;
using System;
using System.Globalization;

namespace Mausam.Mobile.Droid.Models
{
    public class WeatherForecastModel
    {
        public DateTime? WeatherDay { get; set; }
        public string WeatherDate { get; set; }
        public string WidgetWeatherDate { get; set; }
        public string CurrentWeather { get; set; }
        public int ImageNumber { get; set; }
        public string Climate { get; set; }
        public string TempMax { get; set; }
        public string TempMin { get; set; }
        public bool IsWeatherVisible { get; set; }
        public string WeatherClimate { get; set; }

        private bool _isWeatherVisible;

        public WeatherForecastModel(ForeCastWeatherViewModel foreCastWeatherViewModel, bool isvisible)
        {
            WeatherDay = foreCastWeatherViewModel.ForeCastDate;
            TempMax = foreCastWeatherViewModel.TempMax;
            TempMin = foreCastWeatherViewModel.TempMin;
            WeatherDate = foreCastWeatherViewModel.ForeCastDate.Value.ToString(AndroidConstants.DateMonthYearDateTimeFormate, new System.Globalization.CultureInfo(AndroidConstants.SelectedLanguage));
            // Uses the shorter month pattern for the widget, while WeatherDate uses the long one.
            WidgetWeatherDate = foreCastWeatherViewModel.ForeCastDate.Value.ToString(AndroidConstants.ShortMonthDateTimeFormat, new System.Globalization.CultureInfo(AndroidConstants.SelectedLanguage));
            // Both temperatures are strings joined as they are, with no unit added: "34" and "26"
            // give "34/26". A null side becomes empty, as in "34/".
            CurrentWeather = foreCastWeatherViewModel.TempMax + "/" + foreCastWeatherViewModel.TempMin;
            WeatherClimate = foreCastWeatherViewModel.ForeCast;
            IsWeatherVisible = isvisible;
            ImageNumber = foreCastWeatherViewModel.ImageNo.Value;
        }
    }

    public class ForeCastWeatherViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public DateTime? ForeCastDate { get; set; }
        public string TempMax { get; set; }
        public string TempMin { get; set; }
        public string ForeCast { get; set; }
        public int? ImageNo { get; set; }
    }
}
