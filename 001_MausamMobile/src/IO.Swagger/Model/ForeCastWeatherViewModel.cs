/*
 * One forecast day of a station, with the temperatures held as text.
 */
using System;

namespace IO.Swagger.Model
{
    /// <summary>
    /// One forecast day of a station.
    /// </summary>
    public class ForeCastWeatherViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public DateTime? ForeCastDate { get; set; }
        public string TempMax { get; set; }
        public string TempMin { get; set; }
        public string ForeCast { get; set; }
        /// <summary>
        /// ForecastWeatherImageConverter gives no icon for a null or negative value.
        /// </summary>
        public int? ImageNo { get; set; }
    }
}
