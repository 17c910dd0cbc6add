namespace IO.Swagger.Model
{
    /// <summary>
    /// The push token of a device.
    /// </summary>
    public class MobileTokenCreateViewModel
    {
        public MobileTokenCreateViewModel(string deviceId = null, string token = null)
        {
            DeviceId = deviceId;
            Token = token;
        }

        public string DeviceId { get; set; }
        public string Token { get; set; }
    }
}
