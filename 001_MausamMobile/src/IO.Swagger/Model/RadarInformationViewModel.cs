/*
 * A radar image linked to a station, with a flag that marks the default entry.
 */
namespace IO.Swagger.Model
{
    /// <summary>
    /// A radar image near a station.
    /// </summary>
    public class RadarInformationViewModel
    {
        public int? StationId { get; set; }
        public string StationName { get; set; }
        public string RadarStation { get; set; }
        public string Panels { get; set; }
        public string RadarImageURL { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so test it with == true.
        /// </summary>
        public bool? IsDefault { get; set; }
    }
}
