using Mausam.Mobile.GlobalHelpers;

namespace IO.Swagger.Client
{
    /// <summary>
    /// Settings of the API client: where the server is and how long a request may take.
    /// </summary>
    public class Configuration
    {
        /// <summary>
        /// The settings every API class uses.
        /// </summary>
        public static Configuration Default { get; set; } = new Configuration();

        /// <summary>
        /// The server's base URL; the calls go to {BasePath}/api/...
        /// </summary>
        public string BasePath { get; set; } = GlobalConstants.CurrentBuildURL;

        /// <summary>
        /// Request timeout in milliseconds.
        /// </summary>
        public int Timeout { get; set; } = 100000;
    }
}
