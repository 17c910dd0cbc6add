using System.Net.Http;
using System.Threading.Tasks;
using IO.Swagger.Client;
using Mausam.Mobile.Models;

namespace IO.Swagger.Api
{
    /// <summary>
    /// Calls api/Cyclone on the configured server.
    /// </summary>
    public class CycloneApi
    {
        /// <summary>
        /// The cyclone bulletins, read into the app's own envelope.
        /// </summary>
        public Task<BulletinResponse> CycloneGetBulletinsAsync(string language)
        {
            return ApiClient.CallAsync<BulletinResponse>(HttpMethod.Get, "Cyclone/GetBulletins", null, ("language", language));
        }
    }
}
