/*
 * The app-level calls, each returning a ServiceResult that wraps an app model.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services.Shared;

namespace Mausam.Mobile.Services
{
    /// <summary>
    /// Weather, station list, push token and app version calls.
    /// </summary>
    public interface IMausamServices
    {
        /// <summary>
        /// Takes latitude first and longitude second, the reverse of the order WeatherApi's call
        /// uses.
        /// </summary>
        Task<ServiceResult<StateWeatherDataModel>> CurrentLocationData(string Latitude, string Longitude);

        Task<ServiceResult<ObservableCollection<LocationModel>>> GetAllLocations();

        Task<ServiceResult<string>> AddorUpdateToken(string deviceId, string token);

        Task<ServiceResult<WeatherAppVersionModel>> GetAppVersionAsync(string language);
    }
}
