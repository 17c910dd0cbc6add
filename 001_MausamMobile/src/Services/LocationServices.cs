using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using IO.Swagger.Api;
using IO.Swagger.Model;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services.Shared;

namespace Mausam.Mobile.Services
{
    /// <summary>
    /// The device's registration and favourite stations on the server.
    /// </summary>
    public interface ILocationServices
    {
        Task<ServiceResult<string>> AddFavouriteLocations(int stationId, string deviceId);

        Task<ServiceResult<ObservableCollection<FavouriteLocationsUI>>> GetFavouriteLocations(string deviceId);

        Task<ServiceResult<string>> RemoveUserFavouriteLocation(int stationId, string deviceId);

        Task<ServiceResult<string>> PostUserDeviceId(string deviceId);
    }

    /// <summary>
    /// Location services. Each call succeeds only when the server answers IsSuccessful; otherwise
    /// ErrorMessage holds the server's or the network's message.
    /// </summary>
    public class LocationServices : BaseService, ILocationServices
    {
        private readonly IUserApi _userApi = new UserApi();

        public Task<ServiceResult<string>> AddFavouriteLocations(int stationId, string deviceId)
        {
            return Call(() => _userApi.UserAddInterestedLocationAsync(stationId, deviceId));
        }

        /// <summary>
        /// The favourites as menu rows; with none saved the server's "No Interested Location
        /// Found!" is the ErrorMessage.
        /// </summary>
        public async Task<ServiceResult<ObservableCollection<FavouriteLocationsUI>>> GetFavouriteLocations(string deviceId)
        {
            var response = await Execute<ObservableCollection<FavouriteLocationsUI>, ResultClientOfListOfUserInterstedLocationViewModel>(
                action: () => _userApi.UserGetInterestedLocationsAsync(deviceId), methodName: nameof(GetFavouriteLocations));

            if (response.Item2?.IsSuccessful == true)
            {
                response.Item1.IsSuccess = true;
                response.Item1.Result = new ObservableCollection<FavouriteLocationsUI>(response.Item2.Data.Select(a => new FavouriteLocationsUI(a)));
            }
            return response.Item1;
        }

        public Task<ServiceResult<string>> RemoveUserFavouriteLocation(int stationId, string deviceId)
        {
            return Call(() => _userApi.UserRemoveInterestedLocationAsync(stationId, deviceId));
        }

        public Task<ServiceResult<string>> PostUserDeviceId(string deviceId)
        {
            return Call(() => _userApi.UserAddDeviceAsync(deviceId));
        }

        /// <summary>
        /// Runs a call that answers a text; the text becomes Result.
        /// </summary>
        private async Task<ServiceResult<string>> Call(Func<Task<ResultClientOfString>> action, [CallerMemberName] string methodName = "")
        {
            var response = await Execute<string, ResultClientOfString>(action, methodName: methodName);

            if (response.Item2?.IsSuccessful == true)
            {
                response.Item1.IsSuccess = true;
                response.Item1.Result = response.Item2.Data;
            }
            return response.Item1;
        }
    }
}
