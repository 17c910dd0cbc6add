using System.Net.Http;
using System.Threading.Tasks;
using IO.Swagger.Client;
using IO.Swagger.Model;

namespace IO.Swagger.Api
{
    /// <summary>
    /// The weather calls of the API.
    /// </summary>
    public interface IWeatherApi
    {
        /// <summary>
        /// Weather information of the station nearest to the point.
        /// </summary>
        Task<ResultClientOfWeatherInfomationViewModel> WeatherGetWeatherInformationAsync(string longitude, string latitude, string language);

        /// <summary>
        /// Every station.
        /// </summary>
        Task<ResultClientOfListOfStationViewModel> WeatherGetStationsAsync(string language);

        /// <summary>
        /// The released app versions.
        /// </summary>
        Task<ResultClientOfAppVersionDetailsViewModel> WeatherGetAppVersionAsync(string language);
    }

    /// <summary>
    /// Calls api/Weather on the configured server.
    /// </summary>
    public class WeatherApi : IWeatherApi
    {
        public Task<ResultClientOfWeatherInfomationViewModel> WeatherGetWeatherInformationAsync(string longitude, string latitude, string language)
        {
            return ApiClient.CallAsync<ResultClientOfWeatherInfomationViewModel>(HttpMethod.Get, "Weather/GetWeatherInformation", null, ("longitude", longitude), ("latitude", latitude), ("language", language));
        }

        public Task<ResultClientOfListOfStationViewModel> WeatherGetStationsAsync(string language)
        {
            return ApiClient.CallAsync<ResultClientOfListOfStationViewModel>(HttpMethod.Get, "Weather/GetStations", null, ("language", language));
        }

        public Task<ResultClientOfAppVersionDetailsViewModel> WeatherGetAppVersionAsync(string language)
        {
            return ApiClient.CallAsync<ResultClientOfAppVersionDetailsViewModel>(HttpMethod.Get, "Weather/GetAppVersion", null, ("language", language));
        }
    }
}
