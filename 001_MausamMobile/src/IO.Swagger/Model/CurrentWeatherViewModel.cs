/*
 * The latest reading of one station. Numeric fields are nullable, while wind speed and the sun and
 * moon times arrive as strings.
 */
using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// The latest observation of a station.
    /// </summary>
    public class CurrentWeatherViewModel
    {
        /// <summary>
        /// The station is identified both by its id and by its name.
        /// </summary>
        public int? StationId { get; set; }
        public string Station { get; set; }
        public DateTime? WeatherDate { get; set; }
        public double? Temp { get; set; }
        public int? Humidity { get; set; }
        public int? Weather { get; set; }
        public int? Nebulosity { get; set; }
        public string WindSpeed { get; set; }
        public int? WindDirection { get; set; }
        public string WindDirectionMessage { get; set; }
        public string BackGroundImage { get; set; }
        public bool? IsAWSStation { get; set; }
        public string SunRise { get; set; }
        public string SunSet { get; set; }
        public string MoonRise { get; set; }
        public string MoonSet { get; set; }
    }
}
