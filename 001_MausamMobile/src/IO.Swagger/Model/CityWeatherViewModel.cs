using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// Maximum, minimum and rainfall of a city.
    /// </summary>
    public class CityWeatherViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public string Max { get; set; }
        public string Min { get; set; }
        public DateTime? MaxTempDate { get; set; }
        public DateTime? MinTempDate { get; set; }
        public double? Rainfall { get; set; }
    }
}
