namespace IO.Swagger.Model
{
    /// <summary>
    /// One message of a district warning.
    /// </summary>
    public class DistrictWarningMessage
    {
        public int? WarningId { get; set; }
        public string WarningMessage { get; set; }
    }
}
