using System;
using System.Globalization;
using System.Net.Http;
using System.Threading.Tasks;
using Mausam.Mobile.Droid.Models;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Newtonsoft.Json;

namespace Mausam.Mobile.Droid.Services
{
    /// <summary>
    /// The widget's own call for the weather of the station nearest a point.
    /// </summary>
    public class WeatherService
    {
        private static readonly HttpClient _client = new HttpClient();

        /// <summary>
        /// Calls Weather/GetWeatherInformation and fills StateWeatherDataModel (station, degrees,
        /// observation date) from the current weather; returns null when the call fails.
        /// </summary>
        public async Task<DataResponse> DataCall(string latitude, string longitude, string language)
        {
            try
            {
                var json = await _client.GetStringAsync($"{AndroidConstants.BaseUrl}Weather/GetWeatherInformation?longitude={longitude}&latitude={latitude}&language={language}");
                var response = JsonConvert.DeserializeObject<DataResponse>(json);
                var current = response?.Data?.CurrentWeather;
                if (current != null)
                {
                    // As in the app, a missing or 0 temperature counts as no reading.
                    response.Data.StateWeatherDataModel = new StateWeatherDataModel
                    {
                        WeatherState = current.Station,
                        WeatherDegress = current.Temp == null || current.Temp == 0 ? null : current.Temp + "°",
                        WidgetDate = current.WeatherDate?.ToString(AndroidConstants.ShortMonthDateTimeFormat, new CultureInfo(language)),
                    };
                }
                return response;
            }
            catch (Exception ex)
            {
                ex.Write();
                return null;
            }
        }
    }
}
