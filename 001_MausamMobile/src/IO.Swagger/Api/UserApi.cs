using System.Net.Http;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The device, token and favourite-station calls of the API.
    /// </summary>
    public interface IUserApi
    {
        /// <summary>
        /// Stores the push token of a device.
        /// </summary>
        Task<ResultClientOfString> UserAddOrUpdateMobileTokensAsync(MobileTokenCreateViewModel model);

        /// <summary>
        /// Registers a device.
        /// </summary>
        Task<ResultClientOfString> UserAddDeviceAsync(string deviceId);

        /// <summary>
        /// Adds a station to the device's favourites.
        /// </summary>
        Task<ResultClientOfString> UserAddInterestedLocationAsync(int? stationId, string deviceId);

        /// <summary>
        /// The device's favourite stations.
        /// </summary>
        Task<ResultClientOfListOfUserInterstedLocationViewModel> UserGetInterestedLocationsAsync(string deviceId);

        /// <summary>
        /// Removes a station from the device's favourites.
        /// </summary>
        Task<ResultClientOfString> UserRemoveInterestedLocationAsync(int? stationId, string deviceId);
    }

    /// <summary>
    /// Calls api/User on the configured server.
    /// </summary>
    public class UserApi : IUserApi
    {
        public Task<ResultClientOfString> UserAddOrUpdateMobileTokensAsync(MobileTokenCreateViewModel model)
        {
            return ApiClient.CallAsync<ResultClientOfString>(HttpMethod.Post, "User/AddOrUpdateMobileTokens", model);
        }

        public Task<ResultClientOfString> UserAddDeviceAsync(string deviceId)
        {
            return ApiClient.CallAsync<ResultClientOfString>(HttpMethod.Post, "User/AddDevice", null, ("deviceId", deviceId));
        }

        public Task<ResultClientOfString> UserAddInterestedLocationAsync(int? stationId, string deviceId)
        {
            return ApiClient.CallAsync<ResultClientOfString>(HttpMethod.Post, "User/AddInterestedLocation", null, ("stationId", stationId), ("deviceId", deviceId));
        }

        public Task<ResultClientOfListOfUserInterstedLocationViewModel> UserGetInterestedLocationsAsync(string deviceId)
        {
            return ApiClient.CallAsync<ResultClientOfListOfUserInterstedLocationViewModel>(HttpMethod.Get, "User/GetInterestedLocations", null, ("deviceId", deviceId));
        }

        public Task<ResultClientOfString> UserRemoveInterestedLocationAsync(int? stationId, string deviceId)
        {
            return ApiClient.CallAsync<ResultClientOfString>(HttpMethod.Delete, "User/RemoveInterestedLocation", null, ("stationId", stationId), ("deviceId", deviceId));
        }
    }
}
