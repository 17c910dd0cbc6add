/*
 * Holds one reply from the weather data call. DataResponse carries the success flag, the messages
 * and a WeatherData, which groups the state summary, current, city and forecast weather, and both
 * kinds of warning.
 */
using System.Collections.ObjectModel;
using IO.Swagger.Model;
using Mausam.Mobile.Models;

namespace Mausam.Mobile.Droid.Models
{
    public class WeatherData
    {
        public StateWeatherDataModel StateWeatherDataModel { get; set; }
        public CurrentWeatherViewModel CurrentWeather { get; set; }
        public ObservableCollection<ForeCastWeatherViewModel> ForeCastWeather { get; set; }
        public ObservableCollection<WarningViewModel> Warnings { get; set; }
        public ObservableCollection<DistrictWarningViewModel> DistrictWarnings { get; set; }
        public CityWeatherViewModel CityWeather { get; set; }
    }

    public class DataResponse
    {
        public WeatherData Data { get; set; }
        public string SuccessMessage { get; set; }
        /// <summary>
        /// Typed as object, so its content is whatever the deserializer produced.
        /// </summary>
        public object ErrorMessage { get; set; }
        public bool IsSuccessful { get; set; }
    }
}
