/*
 * Holds one station's weather as read from the API's JSON: the station, its current and city
 * weather, and lists of forecasts, district warnings, warnings and radar entries. None of these
 * has an initializer, so each stays null when the answer leaves it out.
 */
using System.Collections.Generic;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The weather of one station: observation, city weather, forecasts, warnings and radars.
    /// </summary>
    public class WeatherInfomationViewModel
    {
        /// <summary>
        /// The station's coordinates come as strings here (Longitude, Lattitude), unlike the floats
        /// of a favourite station.
        /// </summary>
        public StationViewModel Station { get; set; }
        public CurrentWeatherViewModel CurrentWeather { get; set; }
        public CityWeatherViewModel CityWeather { get; set; }
        public List<ForeCastWeatherViewModel> ForeCastWeather { get; set; }
        public List<DistrictWarningViewModel> DistrictWarnings { get; set; }
        public List<WarningViewModel> Warnings { get; set; }
        public List<RadarInformationViewModel> RadarInformation { get; set; }
        public string DefaultBackGroundImageURL { get; set; }
    }
}
