namespace IO.Swagger.Model
{
    /// <summary>
    /// A station with its English and regional names and its coordinates.
    /// </summary>
    public class StationViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public string StationRegional { get; set; }
        public string Longitude { get; set; }
        public string Lattitude { get; set; }
    }
}
