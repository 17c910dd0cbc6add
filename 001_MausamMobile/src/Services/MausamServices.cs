/*
 * Calls the weather and user APIs through BaseService.Execute and turns their replies into app
 * models wrapped in ServiceResult. Each method gets back a tuple: a ServiceResult, which carries
 * any network or exception error, and the raw reply. Only when the reply is present and marked
 * successful does a method set IsSuccess and fill Result. The station list is cached in Singleton
 * after its first successful load, and later calls return that cache without a network call.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services.Shared;
using IO.Swagger.Api;
using IO.Swagger.Model;
using Plugin.Connectivity;
using Plugin.Connectivity.Abstractions;
using Mausam.Mobile.Translations;

namespace Mausam.Mobile.Services
{
    /// <summary>
    /// Mausam services.
    /// </summary>
    public class MausamServices : BaseService, IMausamServices
    {
        IWeatherApi weatherApi;
        IUserApi _userApi;

        /// <summary>
        /// Both API clients are created here with their default settings and kept for the life of
        /// the instance.
        /// </summary>
        public MausamServices()
        {
            _userApi = new UserApi();
            weatherApi = new WeatherApi();
        }

        public async Task<ServiceResult<StateWeatherDataModel>> CurrentLocationData(string Latitude, string Longitude)
        {

            // Longitude is passed before Latitude, the reverse of this method's parameter order;
            // the user's preferred language selects the reply language.
            var response = await Execute<StateWeatherDataModel, ResultClientOfWeatherInfomationViewModel>(
                action: () => weatherApi.WeatherGetWeatherInformationAsync(Longitude, Latitude, Singleton.Instanance.UserDetailsModel.PreferredLanguage),
                methodName: nameof(CurrentLocationData)
                );

            if (response.Item2 != null)
            {
                // A reply with IsSuccessful false leaves IsSuccess false and Result unset, with
                // any ErrorMessage already filled in by Execute.
                if (response.Item2.IsSuccessful.Value)
                {
                    response.Item1.IsSuccess = true;


                    var weatherInformationViewModel = response.Item2.Data;

                    ObservableCollection<WeatherForecastModel> weatherForecastModelList = new ObservableCollection<WeatherForecastModel>();
                    ObservableCollection<DistrictWarningModel> districtWarningModelList = new ObservableCollection<DistrictWarningModel>();
                    ObservableCollection<WarningModel> warningModelList = new ObservableCollection<WarningModel>();
                    ObservableCollection<RadarInfoModel> radarInfoModelList = new System.Collections.ObjectModel.ObservableCollection<RadarInfoModel>();

                    Station station = new Station();

                    station.StationId = weatherInformationViewModel.Station.StationId;
                    station.StationName = weatherInformationViewModel.Station.Station;

                    // Only the first two forecasts start visible, at index 0 and 1. A five-day
                    // list therefore becomes true, true, false, false, false.
                    foreach (var tempForCastWeatherModel in weatherInformationViewModel.ForeCastWeather)
                    {
                        if ((weatherInformationViewModel.ForeCastWeather.IndexOf(tempForCastWeatherModel) <= 1))
                        {
                            weatherForecastModelList.Add(new WeatherForecastModel(tempForCastWeatherModel, isvisible: true));
                        }
                        else
                        {
                            weatherForecastModelList.Add(new WeatherForecastModel(tempForCastWeatherModel, isvisible: false));
                        }
                    }

                    // District warnings follow the same rule: the first two are visible and the
                    // rest start hidden.
                    foreach (var tempDistrictWarnings in weatherInformationViewModel.DistrictWarnings)
                    {
                        if ((weatherInformationViewModel.DistrictWarnings.IndexOf(tempDistrictWarnings) <= 1))
                        {
                            districtWarningModelList.Add(new DistrictWarningModel(tempDistrictWarnings, visible: true));
                        }
                        else
                        {
                            districtWarningModelList.Add(new DistrictWarningModel(tempDistrictWarnings, visible: false));
                        }
                    }

                    // A station without radars may come with no list at all.
                    foreach (var radarInformation in weatherInformationViewModel.RadarInformation ?? new List<RadarInformationViewModel>())
                    {
                        radarInfoModelList.Add(new RadarInfoModel(radarInformation));
                    }

                    foreach (var warning in weatherInformationViewModel.Warnings)
                    {
                        warningModelList.Add(new WarningModel(warning));
                    }

                    // Combines the current and city weather from the reply with the four built
                    // collections, the background image URL and the station built above.
                    response.Item1.Result = new StateWeatherDataModel(weatherInformationViewModel.CurrentWeather, weatherForecastModelList, districtWarningModelList, warningModelList, weatherInformationViewModel.CityWeather, radarInfoModelList, weatherInformationViewModel.DefaultBackGroundImageURL, station);
                }
            }

            // Item1 is returned in every case, so callers check IsSuccess and ErrorMessage;
            // network loss and API exceptions arrive there rather than as thrown errors.
            return response.Item1;
        }

        public async Task<ServiceResult<ObservableCollection<LocationModel>>> GetAllLocations()
        {
            // The cache test checks for null, not for empty. An empty list from a successful load
            // is reused, while a failed load leaves the cache null, so the next call tries again.
            if (Singleton.Instanance.SearchLocationsList == null)
            {
                var response = await Execute<ObservableCollection<LocationModel>, ResultClientOfListOfStationViewModel>(
                    action: () => weatherApi.WeatherGetStationsAsync(Singleton.Instanance.UserDetailsModel.PreferredLanguage), methodName: nameof(GetAllLocations));

                if (response.Item2 != null)
                {
                    if (response.Item2.IsSuccessful.Value)
                    {
                        response.Item1.IsSuccess = true;
                        response.Item1.Result = new ObservableCollection<LocationModel>();
                        // Regional station names are shown for any preferred language other than
                        // English, and this flag is stored on every entry.
                        bool isToDisplayRegional = Singleton.Instanance.UserDetailsModel.PreferredLanguage != GlobalConstants.EnglishLanguageShortCode;

                        foreach (var tempStationViewModel in response.Item2.Data)
                        {
                            response.Item1.Result.Add(new LocationModel(tempStationViewModel, isToDisplayRegional));
                        }

                        // The cache is filled only on success and keeps the names in the language
                        // of this load, even if PreferredLanguage changes later.
                        Singleton.Instanance.SearchLocationsList = response.Item1.Result;
                    }
                }

                return response.Item1;
            }
            else
            {
                // On a cache hit, a new successful result wraps the same collection, so a caller
                // that modifies the list also changes the cache.
                return new ServiceResult<ObservableCollection<LocationModel>>() { Result = Singleton.Instanance.SearchLocationsList, IsSuccess = true };
            }
        }

        /// <summary>
        /// Sends the device id and token to the user API. On success, Result is an empty string
        /// because the reply carries nothing else the app uses.
        /// </summary>
        public async Task<ServiceResult<string>> AddorUpdateToken(string deviceId, string token)
        {
            MobileTokenCreateViewModel mobileTokenCreateViewModel = new MobileTokenCreateViewModel(deviceId, token);
            var response = await Execute<string, ResultClientOfString>(
              action: () => _userApi.UserAddOrUpdateMobileTokensAsync(mobileTokenCreateViewModel), methodName: nameof(AddorUpdateToken));

            if (response.Item2 != null)
            {
                if (response.Item2.IsSuccessful.Value)
                {
                    response.Item1.IsSuccess = true;
                    response.Item1.Result = string.Empty;
                }
            }

            return response.Item1;
        }

        /// <summary>
        /// Unlike the other calls, this one takes the language from the caller rather than from the
        /// user's settings. The reply fields are then copied one by one into
        /// WeatherAppVersionModel.
        /// </summary>
        public async Task<ServiceResult<WeatherAppVersionModel>> GetAppVersionAsync(string language)
        {
            var response = await Execute<WeatherAppVersionModel, ResultClientOfAppVersionDetailsViewModel>(action: () => weatherApi.WeatherGetAppVersionAsync(language), methodName: nameof(GetAppVersionAsync));

            if (response.Item2 != null)
            {
                if (response.Item2.IsSuccessful.Value)
                {
                    response.Item1.IsSuccess = true;
                    var tempResponseData = response.Item2.Data;
                    response.Item1.Result = new WeatherAppVersionModel(tempResponseData.Id, tempResponseData.AndroidReleaseVersion, tempResponseData.AndroidReleaseDate, tempResponseData.IPhoneReleaseVersion, tempResponseData.IPhoneReleaseDate, tempResponseData.IsForceUpdate);
                }
            }
            return response.Item1;
        }

    }
}
