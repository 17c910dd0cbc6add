namespace IO.Swagger.Model
{
    /// <summary>
    /// A favourite station of a device.
    /// </summary>
    public class UserInterstedLocationViewModel
    {
        public int? StationId { get; set; }
        public string Station { get; set; }
        public float? Longitude { get; set; }
        public float? Lattitude { get; set; }
    }
}
