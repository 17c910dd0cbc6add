/*
 * Drives the main weather page. Every weather load ends in GetCurrentLocationDetails, whether it
 * starts from a home-screen location, a language change, a menu selection, a push notification, a
 * refresh or the device's own position. That method asks IMausamServices about a coordinate pair
 * and spreads the answer over bindable collections, visibility flags, the home widget and the
 * master page's view model. Favourites live both in the server list from ILocationServices and in
 * a local IDBService table, and GetFavouriteLocations reconciles the two. CurrentLocation,
 * HandleGeoLocationOff and NearestLocationData handle location access, falling back to a favourite
 * or a permission message when no position is available. State is shared through GlobalConstants,
 * Singleton.Instanance.LocationDataModel and MessagingCenter subscriptions, which OnViewAppearing
 * adds and disappearing or unload removes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.Effects;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Mausam.Mobile.Services.Database;
using Mausam.Mobile.Services.Shared;
using Mausam.Mobile.Translations;
using Mausam.Mobile.Views;
using Mausam.Mobile.Views.Popup;
using Mausam.Mobile.Views.Shared;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Prism.Navigation;
using Prism.Plugin.Popups;
using Prism.Services;
using Rg.Plugins.Popup.Contracts;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Location = Xamarin.Essentials.Location;

namespace Mausam.Mobile.ViewModels
{
    /// <summary>
    /// ShowLoader, DismissLoader, TitleLabel, BackgroundImage, PageParameters, PopupNavigation and
    /// the navigation-bar icon properties are not declared here; they come from BasePageViewModel,
    /// which also receives the navigation, dialog and popup services.
    /// </summary>
    public class MainPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Opens the radar details popup and the daily weather warning popup, both with
        /// NavigationParameters. The search and app version popups are pushed through
        /// _popupNavigation instead.
        /// </summary>
        PopupPageNavigationService _popupPageNavigationService;
        private readonly IMausamServices _mausamServices;
        private readonly IPopupNavigation _popupNavigation;
        private readonly ILocationServices _locationServices;
        private readonly IPageDialogService _pageDialogService;
        /// <summary>
        /// Local favourites table. Get() returns the stored rows, and GetFavouriteLocations
        /// rewrites them from the server list. Several methods read it to decide between the device
        /// position and a saved favourite.
        /// </summary>
        readonly IDBService<FavouriteLocationsUI> _favouriteLocations;
        /// <summary>
        /// Set after GetCurrentLocationDetails has started the version check, and by
        /// CheckAppVersion once its popup is pushed. While it is true, neither method checks the
        /// version again.
        /// </summary>
        public bool IsUpdateAppVersionPopUpShown;
        /// <summary>
        /// Set once the daily warning popup has been opened. GetCurrentLocationDetails then skips
        /// the version check, so the two popups are not stacked after the same load.
        /// </summary>
        public bool IsWarningPopUpShown;
        /// <summary>
        /// Copied from the version response. When it is true, OnViewDisAppearing leaves an open
        /// AppVersionPopUpPage in place.
        /// </summary>
        public bool IsToForceUpdate;

        #region private members

        /// <summary>
        /// Backing field for the server's favourites list; GetFavouriteLocations replaces it whole
        /// on each successful call.
        /// </summary>
        private ObservableCollection<FavouriteLocationsUI> favouriteLocationsUI;
        private StateWeatherDataModel stateWeatherDataModel;
        private ObservableCollection<WeatherForecastModel> _weatherForecastData;
        private ObservableCollection<RadarInfoModel> _radarInfoList;
        /// <summary>
        /// Messages from the service's WarningMessageList; they are passed to the daily warning
        /// popup under the key "weatherData".
        /// </summary>
        private ObservableCollection<WarningModel> _warningWeatherMessagePopup;
        /// <summary>
        /// District warnings from WarningDataList. WarningMoreClicked expands and collapses them,
        /// and each load sends them on through MessagingCenter.
        /// </summary>
        private ObservableCollection<DistrictWarningModel> _warningWeatherData;
        private NotificationMessage _notificationData;
        private bool _isToShowLocationEnableMessage;
        /// <summary>
        /// Holds either AppResources.Label_More or Label_Less; WeatherMoreClicked compares against
        /// Label_More to pick its direction.
        /// </summary>
        private string _lessAndMoreLabelWeather;
        private string _lessAndMoreLabelWarning;
        private string _warningMessage;
        private bool _isWarningInForce;
        private WarningModel _warningData;
        private bool _locationDetailsVisible;
        private bool _permissionMessageVisibility;
        /// <summary>
        /// Service error text shown when a load fails for a reason other than missing network; it
        /// is empty otherwise.
        /// </summary>
        private string _locationNoDatatring;

        private bool _todayWeatherVisibillity;
        private bool _isRefreshing;
        private bool _forecastWeatherVisibilty;
        private RadarInfoModel _radarInfoModel;
        private bool _weatherDataEmptyLabel;
        private bool _districtWarningDataVisibility;
        private bool _forecastDataVisibility;
        private bool _warningDataEmptyLabel;
        private bool _warningsVisibility;
        private bool _radarsVisibility;
        private bool _radarsDataVisibilty;
        private bool _defaultRadarVisibilty;
        private bool _offlineViewVisibility;
        /// <summary>
        /// Re-entry guard for RefreshCurrentData. It is set before the awaited load and cleared in
        /// a finally block.
        /// </summary>
        private bool _isRefreshBusy;
        #endregion

        #region Constructor

        /// <summary>
        /// Stores the injected services and queues CheckIn on the main thread without awaiting it,
        /// so construction does not wait for a location fix. IntializeData then sets the bar icons,
        /// commands and device id.
        /// </summary>
        public MainPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService
            , IPopupNavigation popupNavigation, IMausamServices mausamServices, ILocationServices locationServices, PopupPageNavigationService popupPageNavigationService, IDBService<FavouriteLocationsUI> favouriteLocations) : base(navigationService, pageDialogService, popupNavigation)
        {
            _favouriteLocations = favouriteLocations;
            _mausamServices = mausamServices;
            _locationServices = locationServices;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;

            _popupPageNavigationService = popupPageNavigationService;
            // Any exception from CheckIn is caught and logged inside it, so this unawaited lambda
            // does not fault.
            Device.BeginInvokeOnMainThread(async () =>
            {
                await CheckIn();
            });
            IntializeData();
        }

        /// <summary>
        /// Sets the navigation-bar icons to the same values GetCurrentLocationDetails restores
        /// after each load. It also creates the three bar commands and asks for notification
        /// permission.
        /// </summary>
        private void IntializeData()
        {

            OfflineVisibility = false;
            NavigationBarVisible = true;
            LeftIconSource = "menu";
            SearchNavigationIconVisible = true;
            MapIconSource = "add";
            SearchIconSource = "search";
            // GlobalConstants.DeviceId keys every favourites call to ILocationServices, so it must
            // be set before AddFavouriteLocation or GetFavouriteLocations runs.
            GlobalConstants.DeviceId = DependencyService.Get<IDeviceId>().GetDeviceId();
            LeftIconCommand = new Command(() => ShowMenu());
            SearchHandlerCommand = new Command(() => SearchHandler());
            FavouritelocationCommand = new Command(() => Favouritelocation());
            // The null-conditional call skips the permission request when no
            // INotificationPermission implementation is registered.
            DependencyService.Get<INotificationPermission>()?.AskForPermission();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Bound list of favourites as the server returned them. GetFavouriteLocations also copies
        /// it into the local table.
        /// </summary>
        public ObservableCollection<FavouriteLocationsUI> FavouriteLocationsList
        {
            get { return favouriteLocationsUI; }
            set
            {
                SetProperty(ref favouriteLocationsUI, value);
            }
        }

        /// <summary>
        /// Last successful weather answer. Later code reads its StationId to mark favourites, react
        /// to menu messages and add a favourite, so a failed load leaves the previous station in
        /// place.
        /// </summary>
        public StateWeatherDataModel StateWeatherDataModel
        {
            get { return stateWeatherDataModel; }
            set
            {
                SetProperty(ref stateWeatherDataModel, value);
            }
        }

        public ObservableCollection<WeatherForecastModel> WeatherForecastData
        {
            get { return _weatherForecastData; }
            set
            {
                SetProperty(ref _weatherForecastData, value);
            }
        }

        public ObservableCollection<RadarInfoModel> RadarInfoList
        {
            get { return _radarInfoList; }
            set
            {
                SetProperty(ref _radarInfoList, value);
            }
        }

        public ObservableCollection<WarningModel> WarningWeatherMessagePopupData
        {
            get { return _warningWeatherMessagePopup; }
            set
            {
                SetProperty(ref _warningWeatherMessagePopup, value);
            }
        }

        public ObservableCollection<DistrictWarningModel> WarningWeatherData
        {
            get { return _warningWeatherData; }
            set
            {
                SetProperty(ref _warningWeatherData, value);
            }
        }

        public NotificationMessage NotificationData
        {
            get { return _notificationData; }
            set
            {
                SetProperty(ref _notificationData, value);
            }
        }

        /// <summary>
        /// Paired with PermissionMessageVisibility. The no-location paths set both to true, while
        /// the exception paths show only PermissionMessageVisibility.
        /// </summary>
        public bool IsToShowLocationEnableMessage
        {
            get
            {
                return _isToShowLocationEnableMessage;
            }

            set
            {
                SetProperty(ref _isToShowLocationEnableMessage, value);
            }
        }

        /// <summary>
        /// Reset to Label_More on each page load. Until then it is null, and a click takes the
        /// collapse branch of WeatherMoreClicked.
        /// </summary>
        public string LessAndMoreLabelWeather
        {
            get
            {
                return _lessAndMoreLabelWeather;
            }

            set
            {
                SetProperty(ref _lessAndMoreLabelWeather, value);
            }
        }

        public string LessAndMoreWarningLabel
        {
            get
            {
                return _lessAndMoreLabelWarning;
            }

            set
            {
                SetProperty(ref _lessAndMoreLabelWarning, value);
            }
        }
        /// <summary>
        /// Every popup message joined into one string, each followed by "\n"; it is rebuilt from
        /// empty on each load that has messages.
        /// </summary>
        public string WarningMessage
        {
            get
            {
                return _warningMessage;
            }

            set
            {
                SetProperty(ref _warningMessage, value);
            }
        }

        /// <summary>
        /// Cleared at the start of every load and set again only when the first warning message is
        /// in force.
        /// </summary>
        public bool IsWarningInForce
        {
            get
            {
                return _isWarningInForce;
            }
            set
            {
                SetProperty(ref _isWarningInForce, value);
            }
        }

        /// <summary>
        /// First entry of the warning message list from the latest load that had any messages.
        /// </summary>
        public WarningModel WarningData
        {
            get
            {
                return _warningData;
            }
            set
            {
                SetProperty(ref _warningData, value);
            }
        }

        public bool LocationDetailsVisible
        {
            get
            {
                return _locationDetailsVisible;
            }
            set
            {
                SetProperty(ref _locationDetailsVisible, value);
            }
        }

        public bool PermissionMessageVisibility
        {
            get
            {
                return _permissionMessageVisibility;
            }
            set
            {
                SetProperty(ref _permissionMessageVisibility, value);
            }
        }

        /// <summary>
        /// Set only in the failure branch of GetCurrentLocationDetails: Label_ServiceErrorMessage
        /// unless the error was NoNetwork.
        /// </summary>
        public string LocationNoDatatring
        {
            get
            {
                return _locationNoDatatring;
            }
            set
            {
                SetProperty(ref _locationNoDatatring, value);
            }
        }

        /// <summary>
        /// Last coordinates that parsed as floats. RefreshCurrentData reloads from them, and
        /// AddFavouriteLocation stores them with a new favourite.
        /// </summary>
        public float LocationLatitude { get; set; }
        public float LocationLongitude { get; set; }

        /// <summary>
        /// RefreshCurrentData sets this to false first, so the pull-to-refresh spinner stops and
        /// the loader from GetCurrentLocationDetails shows progress instead.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set { SetProperty(ref _isRefreshing, value); }
        }

        /// <summary>
        /// Today tab flag. This setter and RadarsVisibility raise PropertyChanged only on a real
        /// change, while the other tab and data flags raise it on every assignment.
        /// </summary>
        public bool TodayWeatherVisibillity
        {
            get { return _todayWeatherVisibillity; }
            set
            {
                if (_todayWeatherVisibillity != value)
                {
                    _todayWeatherVisibillity = value;
                    RaisePropertyChanged(nameof(TodayWeatherVisibillity));
                }
            }
        }

        /// <summary>
        /// Forecast tab flag. The click handlers keep exactly one of the four tab flags true.
        /// </summary>
        public bool ForecastWeatherVisibilty
        {
            get
            {
                return _forecastWeatherVisibilty;
            }
            set
            {
                _forecastWeatherVisibilty = value;
                RaisePropertyChanged(nameof(ForecastWeatherVisibilty));
            }
        }

        /// <summary>
        /// Single radar shown when the station has one or two radars; null when it has none.
        /// </summary>
        public RadarInfoModel RadarInfoModel
        {
            get { return _radarInfoModel; }
            set { SetProperty(ref _radarInfoModel, value); }
        }

        /// <summary>
        /// True when the latest load had no forecast entries; it is always the opposite of
        /// ForecastDataVisibility after a load.
        /// </summary>
        public bool WeatherDataEmptyLabel
        {
            get { return _weatherDataEmptyLabel; }
            set
            {
                _weatherDataEmptyLabel = value;
                RaisePropertyChanged(nameof(WeatherDataEmptyLabel));
            }
        }

        /// <summary>
        /// Bound flag. Nothing in this class sets it, so its value comes from bindings or other
        /// callers.
        /// </summary>
        public bool DistrictWarningDataVisibility
        {
            get { return _districtWarningDataVisibility; }
            set
            {
                _districtWarningDataVisibility = value;
                RaisePropertyChanged(nameof(DistrictWarningDataVisibility));
            }
        }
        /// <summary>
        /// True when the latest successful load returned at least one forecast entry.
        /// GetCurrentLocationDetails also reads it when deciding whether to switch to the today
        /// tab.
        /// </summary>
        public bool ForecastDataVisibility
        {
            get { return _forecastDataVisibility; }
            set
            {
                _forecastDataVisibility = value;
                RaisePropertyChanged(nameof(ForecastDataVisibility));
            }
        }

        public bool WarningDataEmptyLabel
        {
            get { return _warningDataEmptyLabel; }
            set
            {
                _warningDataEmptyLabel = value;
                RaisePropertyChanged(nameof(WarningDataEmptyLabel));
            }
        }

        public bool WarningsVisibility
        {
            get { return _warningsVisibility; }
            set
            {
                _warningsVisibility = value;
                RaisePropertyChanged(nameof(WarningsVisibility));
            }
        }

        public bool RadarsVisibility
        {
            get { return _radarsVisibility; }
            set
            {
                if (_radarsVisibility != value)
                {
                    _radarsVisibility = value;
                    RaisePropertyChanged(nameof(RadarsVisibility));
                }
            }
        }

        /// <summary>
        /// Shows the radar list. GetCurrentLocationDetails keeps it opposite to
        /// DefaultRadarVisibilty, except that both are false when there are no radars.
        /// </summary>
        public bool RadarsDataVisibilty
        {
            get { return _radarsDataVisibilty; }
            set
            {
                _radarsDataVisibilty = value;
                RaisePropertyChanged(nameof(RadarsDataVisibilty));
            }
        }
        public bool DefaultRadarVisibilty
        {
            get { return _defaultRadarVisibilty; }
            set
            {
                _defaultRadarVisibilty = value;
                RaisePropertyChanged(nameof(DefaultRadarVisibilty));
            }
        }

        /// <summary>
        /// True only after a load failed with ErrorCodes.NoNetwork; each new load and each
        /// OnPageLoaded reset it to false.
        /// </summary>
        public bool OfflineVisibility
        {
            get { return _offlineViewVisibility; }
            set
            {
                if (_offlineViewVisibility != value)
                {
                    _offlineViewVisibility = value;
                    RaisePropertyChanged(nameof(OfflineVisibility));
                }
            }
        }

        /// <summary>
        /// Text of the latest device fix, written by NearestLocationData and passed straight to
        /// GetCurrentLocationDetails.
        /// </summary>
        public string lat { get; set; }
        public string lon { get; set; }
        #endregion

        #region Commands

        /// <summary>
        /// Runs the refresh with a null parameter, so there is no tooltip frame to dismiss.
        /// </summary>
        public override void RefreshData()
        {
            RefreshCommand.Execute(null);
        }

        /// <summary>
        /// Each getter call builds a new Command. This one reruns the whole source selection in
        /// OnPageLoaded, not only the last coordinates.
        /// </summary>
        public ICommand TryAgainCommand
        {
            get
            {
                return new Command(async () => { await OnPageLoaded(); });
            }
        }

        /// <summary>
        /// Starts the permission and GPS flow in CurrentLocation; the returned bool is discarded by
        /// the command.
        /// </summary>
        public ICommand GetCurrentLocationCommand
        {
            get
            {
                return new Command(async () => { await CurrentLocation(); });
            }
        }

        public ICommand WeatherMoreClickedCommand
        {
            get
            {
                return new Command(() => { WeatherMoreClicked(); });
            }
        }

        public ICommand WarningMoreClickedCommand
        {
            get
            {
                return new Command(() => { WarningMoreClicked(); });
            }
        }

        /// <summary>
        /// The optional parameter is a Frame whose tooltip is reset before the tab changes.
        /// </summary>
        public ICommand TodayCurrentWeatherClickedCommand
        {
            get
            {
                return new Command<object>(Param => TodayCurrentWeatherClicked(Param));
            }
        }

        /// <summary>
        /// Command&lt;object&gt; passes the bound parameter through to RefreshCurrentData, which
        /// accepts a Frame or null.
        /// </summary>
        public ICommand RefreshCommand
        {
            get
            {
                return new Command<object>(
                    async (param) => await RefreshCurrentData(param));
            }
        }

        public ICommand ForecastWeatherClickedCommand
        {
            get
            {
                return new Command<object>(param => ForecastWeatherClicked(param));
            }
        }

        public ICommand WarningsClickedCommand
        {
            get
            {
                return new Command(() => WarningsClicked());
            }
        }

        public ICommand RadarClickedCommand
        {
            get
            {
                return new Command<object>(param => RadarClicked(param));
            }
        }

        public ICommand RadarParticularDataCommand
        {
            get
            {
                // The Command<RadarInfoModel> parameter is the tapped radar item;
                // RadarParticularData ignores a null item.
                return new Command<RadarInfoModel>(async (ItemData) => await RadarParticularData(ItemData));
            }
        }
        public ICommand ToolTipDismissCommand => new Command<object>((object Param) => OnDismissToolTip(Param));
        

        /// <summary>
        /// Handles only a non-null Frame whose tooltip flag is on. Turning HasTooltip off and back
        /// on resets the effect on that frame while leaving the tooltip enabled.
        /// </summary>
        public void OnDismissToolTip(object parameter)
        {
            if (parameter != null)
            {
                var frame = parameter as Frame;
                if (frame != null)
                {
                    if (ToolTipEffect.GetHasTooltip(frame))
                    {
                        ToolTipEffect.SetHasTooltip(frame, false);
                        ToolTipEffect.SetHasTooltip(frame, true);
                    }
                }
            }
        }


        /// <summary>
        /// Opens the radar details popup with the chosen model under the key "radarData"; a null
        /// model opens nothing.
        /// </summary>
        private async Task RadarParticularData(RadarInfoModel radarInfoModel)
        {
            if (radarInfoModel != null)
            {
                var navparamter = new NavigationParameters
                {
                    { "radarData", radarInfoModel }
                };
                await _popupPageNavigationService.NavigateAsync(GlobalConstants.NavigationRadarDetailsPopupPage, navparamter);
            }
        }

        /// <summary>
        /// Selects the today tab and clears the other three flags. A Frame parameter first has its
        /// tooltip reset, and other parameter types are ignored.
        /// </summary>
        private void TodayCurrentWeatherClicked(object parameter)
        {
            if(parameter != null)
            {
                var frame = parameter as Frame;
                if(frame != null)
                {
                    OnDismissToolTip(frame);
                }
            }
            ForecastWeatherVisibilty = false;
            TodayWeatherVisibillity = true;
            WarningsVisibility = false;
            RadarsVisibility = false;
        }

        /// <summary>
        /// Same pattern as the today tab, with only the forecast flag true.
        /// </summary>
        private void ForecastWeatherClicked(object parameter)
        {
            if (parameter != null)
            {
                var frame = parameter as Frame;
                if (frame != null)
                {
                    OnDismissToolTip(frame);
                }
            }
            ForecastWeatherVisibilty = true;
            TodayWeatherVisibillity = false;
            WarningsVisibility = false;
            RadarsVisibility = false;
        }

        /// <summary>
        /// Takes no parameter, so no tooltip is reset before the warnings tab is selected.
        /// </summary>
        private void WarningsClicked()
        {
            ForecastWeatherVisibilty = false;
            TodayWeatherVisibillity = false;
            WarningsVisibility = true;
            RadarsVisibility = false;
        }

        /// <summary>
        /// Same pattern as the other tab handlers, with only the radar flag true.
        /// </summary>
        private void RadarClicked(object parameter)
        {
            if (parameter != null)
            {
                var frame = parameter as Frame;
                if (frame != null)
                {
                    OnDismissToolTip(frame);
                }
            }
            ForecastWeatherVisibilty = false;
            TodayWeatherVisibillity = false;
            WarningsVisibility = false;
            RadarsVisibility = true;
        }
        /// <summary>
        /// Reloads weather for LocationLatitude and LocationLongitude with nearestlocation false,
        /// so the master page's nearest entry is not changed. A call made while _isRefreshBusy is
        /// true does no loading. For example, a second pull arriving before the first load finishes
        /// resets the spinner and returns at once. The method returns true on every path that does
        /// not throw.
        /// </summary>
        private async Task<bool> RefreshCurrentData(object parameter)
        {
            IsRefreshing = false;
            if (parameter != null)
            {
                var frame = parameter as Frame;
                if (frame != null)
                {
                    OnDismissToolTip(frame);
                }
            }
            if (!_isRefreshBusy)
            {
                _isRefreshBusy = true;
                if (!string.IsNullOrEmpty(LocationLatitude.ToString()))
                {
                    if (!string.IsNullOrEmpty(LocationLongitude.ToString()))
                    {
                        try
                        {
                            // The floats are turned back into text because
                            // GetCurrentLocationDetails takes strings and parses them again.
                            await GetCurrentLocationDetails(LocationLatitude.ToString(), LocationLongitude.ToString(), false);
                        }
                        finally
                        {
                            // Cleared even when the load throws, so later refreshes still run.
                            _isRefreshBusy = false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Chooses between the device position, a favourite and a permission message, then returns
        /// true on every path. On iOS, a missing when-in-use permission first goes through
        /// TurnOnGPS. If geolocation is available and enabled, the nearest weather loads.
        /// Otherwise, saved favourites hand over to HandleGeoLocationOff, and without favourites
        /// the user is asked to turn on GPS. Failures of any kind show the permission message,
        /// close the loader and are logged.
        /// </summary>
        public async Task<bool> CurrentLocation()
        {
            try
            {
                if (Device.RuntimePlatform == "iOS")
                {
                    var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                    if (status != PermissionStatus.Granted)
                    {
                        // The result is not checked here; the geolocator flags below decide what
                        // happens next.
                        await TurnOnGPS();
                    }
                }              

                var geoloactor = CrossGeolocator.Current;
                // Read before the branch, so the favourites check uses the table as it stood when
                // the method started.
                var favouriteList = _favouriteLocations.Get();

                if (geoloactor.IsGeolocationAvailable && geoloactor.IsGeolocationEnabled)
                {
                    await NearestLocationData();
                }
                else if (!geoloactor.IsGeolocationAvailable || !geoloactor.IsGeolocationEnabled)
                {
                    if (favouriteList != null && favouriteList.Any())
                    {
                        // HandleGeoLocationOff is async void, so CurrentLocation returns before
                        // that flow finishes.
                        HandleGeoLocationOff();
                    }
                    else
                    {
                        // Only reached with no favourites saved, so a refusal has no fallback
                        // location and ends in the permission message.
                        var result = await TurnOnGPS();
                        if (result)
                        {
                            IsToShowLocationEnableMessage = false;
                            PermissionMessageVisibility = false;
                            await NearestLocationData();
                        }
                        else
                        {
                            // When GlobalConstants.NearestDataChecking is set, a refusal returns
                            // without showing the permission message.
                            if (GlobalConstants.NearestDataChecking)
                            {
                                return true;
                            }
                            IsToShowLocationEnableMessage = true;
                            PermissionMessageVisibility = true;
                        }
                    }
                }
             }
            catch (GeolocationException ex)
            {
                IsToShowLocationEnableMessage = false;
                PermissionMessageVisibility = true;
                await DismissLoader();
                ErrorHelper.Write(ex);
            }
            catch (Exception ex)
            {
                IsToShowLocationEnableMessage = false;
                PermissionMessageVisibility = true;
                await DismissLoader();
                ErrorHelper.Write(ex);
            }
            return true;
        }

        /// <summary>
        /// On iOS the user must first confirm an alert; Cancel returns false without calling the
        /// platform. Otherwise the registered ILocationSettings decides the result, which callers
        /// treat as whether location is now on.
        /// </summary>
        private async Task<bool> TurnOnGPS()
        {
            if (Device.RuntimePlatform == "iOS")
            {
                var isUserSelectedOk = await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_LocationPermissionText,
                                              AppResources.Label_OK, AppResources.Label_Cancel);
                if (!isUserSelectedOk)
                    return false;
            }
            return await DependencyService.Get<ILocationSettings>().TurnOnGPS();
        }
        /// <summary>
        /// To Get the current location details based on geo coordinate values
        /// </summary>
        /// <param name="latitude"></param>
        /// <param name="longitude"></param>
        private async Task<bool> GetCurrentLocationDetails(string latitude, string longitude, bool nearestlocation)
        {
            // Central weather load for one coordinate pair. It resets the error and warning state,
            // fetches the station answer, then fills the radar, forecast and warning sections. It
            // also updates the widget, favourite icon and master page, and may open the warning
            // and version popups. nearestlocation marks a load based on the device position. The
            // method returns true when it completes; exceptions from the service or popups are not
            // caught here.
            ShowLoader();
            OfflineVisibility = false;
            LocationNoDatatring = string.Empty;
            PermissionMessageVisibility = false;
            IsWarningInForce = false;
            // Both values must parse for LocationLatitude and LocationLongitude to change. If
            // either fails, the old floats stay while the raw strings below still go to
            // GlobalConstants and the service.
            if (float.TryParse(latitude, out var parsedLatitude) && float.TryParse(longitude, out var parsedLongitude))
            {
                LocationLatitude = parsedLatitude;
                LocationLongitude = parsedLongitude;
            }
            // These strings let OnPageLoaded reload the same place after a language change.
            GlobalConstants.LatitudeValue = latitude;
            GlobalConstants.LongitudeValue = longitude;
            var result = await _mausamServices.CurrentLocationData(latitude, longitude);

            // The menu's nearest-location entry follows only a successful answer: a failed call
            // (offline, server error) has no Result.
            if(nearestlocation && result.IsSuccess && App.MausamMasterPage != null)
            {
                var masterPageViewModel = App.MausamMasterPage.BindingContext as MasterPageViewModel;
                if(masterPageViewModel!=null)
                masterPageViewModel.CurrentLocation = result.Result.Station.StationName;
            }
            // Restores the bar icons that the language-change path in OnPageLoaded replaces with
            // offlineMenu and an empty search icon.
            NavigationBarVisible = true;
            LeftIconSource = "menu";
            SearchNavigationIconVisible = true;
            MapIconSource = "add";
            SearchIconSource = "search";
            if (result.IsSuccess)
            {
                StateWeatherDataModel = result.Result;
                {
                    // The station's own background is used only when CurrentWeather is true;
                    // otherwise DefaultBackgroundImageURl is used.
                    BackgroundImage = this.stateWeatherDataModel.CurrentWeather ? StateWeatherDataModel.BackgroundImage : StateWeatherDataModel.DefaultBackgroundImageURl;
                }
                SaveValuesLocally(latitude, longitude, GlobalConstants.CurrentLanguage);
                // The widget gets current language and coordinates as JSON with IsUpdate true; the
                // floats are used here, not the raw input strings.
                var  widgetLocation   = new LocationsModel { Language = GlobalConstants.CurrentLanguage, Latitude = LocationLatitude.ToString(), Longitude = LocationLongitude.ToString(), IsUpdate = true };
                await UpdateWidget(JsonConvert.SerializeObject(widgetLocation));
                LocationDetailsVisible = true;
                // The today tab is forced on unless forecast data is already flagged visible or
                // the radar tab is open, so a reload on the radar tab stays there.
                if (!ForecastDataVisibility && !RadarsVisibility)
                {
                    TodayWeatherVisibillity = true;
                }
                // The warnings tab is closed on every successful load.
                WarningsVisibility = false;
                RadarInfoList = StateWeatherDataModel.RadarInfoList;
                // With one or two radars one image is shown: the first non-default one, else the
                // first in the list. A list of three or more shows every non-default radar. With
                // none (an empty or null list) neither the image nor the list is shown.
                if(RadarInfoList != null && RadarInfoList.Any() && RadarInfoList.Count <= 2)
                {
                    // Example: a default radar A followed by B picks B; a list holding only
                    // default radars picks its first item.
                    var firstNonDefaultRadar = RadarInfoList.Where(W => W.IsDefault == false).FirstOrDefault();
                    RadarInfoModel = firstNonDefaultRadar == null ? RadarInfoList[0] : firstNonDefaultRadar;
                    DefaultRadarVisibilty = true;
                    RadarsDataVisibilty = false;
                }
                else if(RadarInfoList != null && RadarInfoList.Count >= 3)
                {
                    // Example: four radars with one default leaves a bindable list of three; the
                    // single-radar image is hidden.
                    var nonDefaultRadars = StateWeatherDataModel.RadarInfoList.Where(W => W.IsDefault == false);
                    RadarInfoList = new ObservableCollection<RadarInfoModel>(nonDefaultRadars);
                    RadarsDataVisibilty = true;
                    DefaultRadarVisibilty = false;
                }
                else
                {
                    RadarInfoModel = null;
                    DefaultRadarVisibilty = false;
                    RadarsDataVisibilty = false;
                }

                // The page title becomes the station name from the answer.
                TitleLabel = stateWeatherDataModel.Station.StationName;
                // Exactly one of the two forecast flags ends up true. An empty or null list clears
                // WeatherForecastData and shows the empty label.
                if (result.Result.WeatherForecastDataList != null && result.Result.WeatherForecastDataList.Any())
                {
                    ForecastDataVisibility = true;
                    WeatherDataEmptyLabel = !ForecastDataVisibility;
                    WeatherForecastData = result.Result.WeatherForecastDataList;
                }
                else
                {
                    WeatherDataEmptyLabel = true;
                    ForecastDataVisibility = !WeatherDataEmptyLabel;
                    WeatherForecastData = null;
                }

                WarningWeatherData = result.Result.WarningDataList;
                // Subscribers to GlobalConstants.NavigationWarning receive the district warning
                // list, which may be null, from this view model.
                MessagingCenter.Send(this, GlobalConstants.NavigationWarning, WarningWeatherData);
                // Run after StateWeatherDataModel is replaced, so the favourite icons match the
                // station just loaded.
                CheckedFavouriteLocationIcon();
                // The loader is closed before the warning popup can open; it is dismissed again at
                // the end of the method.
                await DismissLoader();
                if (result.Result.WarningMessageList != null && result.Result.WarningMessageList.Any())
                {
                    WarningWeatherMessagePopupData = result.Result.WarningMessageList;
                    // WarningMessage holds every message, each followed by a newline.
                    WarningMessage = string.Empty;
                    WarningWeatherMessagePopupData.ForEach(WD =>
                    {
                        WarningMessage += WD.Message + "\n";
                    });
                    // Set from the first message whether or not the popup opens.
                    WarningData = WarningWeatherMessagePopupData[0];
                    var NavParameters = new NavigationParameters
                    {
                        { "weatherData", WarningWeatherMessagePopupData }
                    };
                    // Only the first message's IsWarningInForce value decides whether the popup
                    // opens; a null value opens none.
                    if (WarningWeatherMessagePopupData[0].IsWarningInForce == true)
                    {
                        IsWarningInForce = true;
                        await _popupPageNavigationService.NavigateAsync(GlobalConstants.NavigationDailyWeatherPopupPage, NavParameters);
                        IsWarningPopUpShown = true;
                    }
                }

                if (nearestlocation)
                {
                    // Recorded so a later language change reloads with the same nearestlocation
                    // value.
                    GlobalConstants.NearestDataForLanguage = true;
                    // The caller passes the station's WeatherState as the stationName argument.
                    NearestLocationDataPassing(LocationLatitude, LocationLongitude, StateWeatherDataModel.WeatherState, StateWeatherDataModel.StationId);
                }
                else
                {
                    GlobalConstants.NearestDataForLanguage = false;
                }
                // Tells the master page which station is now shown.
                NavigationFavorateDataToMenu(StateWeatherDataModel.StationId);
            }
            else
            {
                // Example: NoNetwork shows the offline view with no error text and hides details.
                // Any other error shows Label_ServiceErrorMessage and hides details when
                // ErrorMessage is non-empty; with an empty ErrorMessage, details stay visible.
                OfflineVisibility       = result.ErrorCodes == EnumHelpers.ErrorCodes.NoNetwork;
                LocationNoDatatring     = !OfflineVisibility ? AppResources.Label_ServiceErrorMessage : string.Empty;
                LocationDetailsVisible  = !(OfflineVisibility || !string.IsNullOrEmpty(result.ErrorMessage));
            }
            await DismissLoader();
            // CheckAppVersion tests IsUpdateAppVersionPopUpShown before its first await, so this
            // first call goes ahead and setting the flag right after stops later loads from
            // calling it.
            if (!IsWarningPopUpShown && !IsUpdateAppVersionPopUpShown)
            {
                 CheckAppVersion();
                IsUpdateAppVersionPopUpShown = true;
            }
            return true;
        }

        /// <summary>
        /// Replaces the shared Singleton.Instanance.LocationDataModel with the given strings;
        /// NearestLocationData writes the same object directly.
        /// </summary>
        private void SaveValuesLocally(string latitude, string longitude, string currentLanguage)
        {
            Singleton.Instanance.LocationDataModel = new LocationsData
            {
                Latitude = latitude,
                Longitude = longitude,
                Language = currentLanguage
            };
        }
        /// <summary>
        /// Load the remaining data when clicked on more label
        /// </summary>
        private void WeatherMoreClicked()
        {
            // Does nothing when the forecast list is null or empty.
            if (WeatherForecastData != null && WeatherForecastData.Any())
            {
                // Expanding shows every entry and switches the label to Label_Less. Any other
                // label value collapses. Example: with five entries, collapsing leaves indices 0
                // and 1 visible and hides 2 to 4.
                if (LessAndMoreLabelWeather == AppResources.Label_More)
                {
                    WeatherForecastData.ForEach(w =>
                    {
                        w.IsWeatherVisible = true;
                    });
                    LessAndMoreLabelWeather = AppResources.Label_Less;
                }
                else
                {
                    LessAndMoreLabelWeather = AppResources.Label_More;
                    WeatherForecastData.ForEach(W =>
                    {
                        W.IsWeatherVisible = WeatherForecastData.IndexOf(W) <= 1;                     
                    });
                }
            }
        }

        /// <summary>
        /// Load the remaining data when clicked on more label
        /// </summary>
        private void WarningMoreClicked()
        {
            // Mirrors WeatherMoreClicked for district warnings, using IsWearningDataVisible and
            // LessAndMoreWarningLabel.
            if (WarningWeatherData != null && WarningWeatherData.Any())
            {
                if (LessAndMoreWarningLabel == AppResources.Label_More)
                {
                    WarningWeatherData.ForEach(w =>
                    {
                        w.IsWearningDataVisible = true;
                    });
                    LessAndMoreWarningLabel = AppResources.Label_Less;
                }
                else
                {
                    LessAndMoreWarningLabel = AppResources.Label_More;
                    WarningWeatherData.ForEach(w =>
                    {
                        w.IsWearningDataVisible = WarningWeatherData.IndexOf(w) <= 1;                     
                    });
                }
            }
        }

        /// <summary>
        /// Opens the flyout only when the application's main page is a MasterPage.
        /// </summary>
        private void ShowMenu()
        {
            var masterPage = Application.Current.MainPage as MasterPage;
            if (masterPage != null)
                masterPage.IsPresented = true;
        }

        #endregion

        #region Lifecycle methods

        /// <summary>
        /// Skipped entirely while GlobalConstants.IsFromCyclone is true; the flag is cleared at the
        /// end, so the next call loads normally. Otherwise it picks one source in this order: a
        /// home-screen location from the page parameters, the stored coordinates after a language
        /// change, or the device position. Each source also refreshes favourites.
        /// </summary>
        public override async Task OnPageLoaded()
        {
            if (!GlobalConstants.IsFromCyclone)
            {
                GlobalConstants.IsResumedFromSettings = false;
                OfflineVisibility = false;
                // The "homeSreen" value must be a LocationModel; any other value is treated as
                // absent by the as-cast.
                var homeScreenLocation = PageParameters["homeSreen"] as LocationModel;
                if (homeScreenLocation != null)
                {
                    // Weather and favourites load concurrently for the home-screen location, not
                    // marked as nearest.
                    await Task.WhenAll(GetCurrentLocationDetails(homeScreenLocation.Lattitude, homeScreenLocation.Longitude, false), GetFavouriteLocations());
                }
                else if (GlobalConstants.Languagechanged)
                {
                    var favouritelocation = _favouriteLocations.Get();
                    // After a language change with no nearest-location load recorded and no saved
                    // favourites, there is nothing to reload. The page shows the location-enable
                    // message and hides search and navigation icons.
                    if (!GlobalConstants.NearestDataForLanguage && !favouritelocation.Any())
                    {
                        LeftIconSource = "offlineMenu";
                        SearchIconSource = "";
                        SearchNavigationIconVisible = false;
                        LocationNavogationIconVisible = false;
                        IsToShowLocationEnableMessage = true;
                        PermissionMessageVisibility = true;
                    }
                    else
                    {
                        // Reloads GlobalConstants.LatitudeValue and LongitudeValue, passing
                        // NearestDataForLanguage so a device-position load stays marked as
                        // nearest.
                        await Task.WhenAll(GetCurrentLocationDetails(GlobalConstants.LatitudeValue, GlobalConstants.LongitudeValue, GlobalConstants.NearestDataForLanguage), GetFavouriteLocations());
                    }
                }
                else
                {
                    // Queued on the main thread and not awaited, so OnPageLoaded returns and
                    // resets the labels before the location flow finishes.
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        await Task.WhenAll(CurrentLocation(), GetFavouriteLocations());
                    });
                }
                // Cleared on every non-cyclone load so the next one takes the normal path.
                GlobalConstants.Languagechanged = false;
                LessAndMoreLabelWeather = AppResources.Label_More;
                LessAndMoreWarningLabel = AppResources.Label_More;
            }
            GlobalConstants.IsFromCyclone = false;
        }

        /// <summary>
        /// Removes the MessagingCenter subscriptions before the base unload runs.
        /// </summary>
        public override Task OnPageUnloaded()
        {
            UnSubscribeEvents();
            return base.OnPageUnloaded();
        }

        /// <summary>
        /// Each appearance subscribes again; disappearing and unload remove the subscriptions,
        /// which keeps one handler per message while the page is shown.
        /// </summary>
        public void OnViewAppearing()
        {
            HandleDeleteLocationScenerio();
        }

        /// <summary>
        /// When an AppVersionPopUpPage is on the popup stack and the update is not forced, a popup
        /// is popped before the subscriptions are removed.
        /// </summary>
        public async void OnViewDisAppearing()
        {
            if (PopupNavigation!= null && PopupNavigation.PopupStack != null && PopupNavigation.PopupStack.Count > 0)
            {
                var appVersionPopUpPage = PopupNavigation.PopupStack.FirstOrDefault(P=> P.GetType() == typeof(AppVersionPopUpPage));
                if (appVersionPopUpPage != null && !IsToForceUpdate)
                {
                    await PopupNavigation.PopAsync(true);
                }
            }
            UnSubscribeEvents();
        }

        /// <summary>
        /// Removes the two subscriptions made in HandleDeleteLocationScenerio, using the same
        /// sender types, argument types and message keys.
        /// </summary>
        private void UnSubscribeEvents()
        {
            MessagingCenter.Unsubscribe<MasterPageViewModel, int>(this, GlobalConstants.MessageString);
            MessagingCenter.Unsubscribe<MasterPageViewModel, FavouriteLocationsUI>(this, GlobalConstants.NavigationFavouriteDetail);
        }
        #endregion

        #region Private Methods
       
        /// <summary>
        /// Without a connection, an alert is shown instead of the search popup.
        /// </summary>
        private async void SearchHandler()
        {
            if (!(CrossConnectivity.Current.IsConnected))
            {
                await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection, AppResources.Label_OK);
                return;
            }
            await _popupNavigation.PushAsync(new SearchLocationPopupPage(), true);
        }

        /// <summary>
        /// Adding location to database
        /// </summary>
        /// <param name="stateWeatherDataModel"></param>
        private async Task<bool> AddFavouriteLocation(StateWeatherDataModel stateWeatherDataModel)
        {
            // Adds the shown station to the server favourites for this device. It stores the
            // station locally if it is not there yet, refreshes the list and menu, and updates the
            // widget. A server failure shows its error message in an alert. The loader is closed
            // on every path, including exceptions, which are logged, and the method returns true.
            try
            {
                ShowLoader();
                if (stateWeatherDataModel != null)
                {
                    // This changes the passed model, which is StateWeatherDataModel, so later
                    // favourite checks see the fallback id. Example: StationId 0 and
                    // CityWeatherStationId 42 give 42.
                    stateWeatherDataModel.StationId = stateWeatherDataModel.StationId == 0 ? stateWeatherDataModel.CityWeatherStationId : stateWeatherDataModel.StationId;
                    var result = await _locationServices.AddFavouriteLocations(stateWeatherDataModel.StationId, GlobalConstants.DeviceId);
                    if (result.IsSuccess)
                    {
                        FavouriteLocationSucessIconVisiblity = true;
                        LocationNavogationIconVisible = false;
                        // A station already stored locally is not inserted twice, but the widget
                        // below is still updated.
                        var existingFavourite = _favouriteLocations.Get().FirstOrDefault(a => a.StationId == stateWeatherDataModel.StationId);
                        if (existingFavourite == null)
                        {

                            var newFavourite = new FavouriteLocationsUI
                            {
                                StateName = string.IsNullOrEmpty(stateWeatherDataModel.WeatherState) ? stateWeatherDataModel.CityWeatherState : stateWeatherDataModel.WeatherState,
                                StationId = stateWeatherDataModel.StationId,
                                Longitude = LocationLongitude,
                                Lattitude = LocationLatitude
                            };
                            // The current floats become the shared location before the new
                            // favourite is inserted.
                            SaveValuesLocally(LocationLatitude.ToString(), LocationLongitude.ToString(), GlobalConstants.CurrentLanguage);
                            _favouriteLocations.Insert(newFavourite);
                            // Rereads the server list, which also rewrites the local table and
                            // notifies the menu.
                            await GetFavouriteLocations();
                            NavigationFavorateDataToMenu(stateWeatherDataModel.StationId);
                        }
                        var widgetLocation = new LocationsModel { Language = GlobalConstants.CurrentLanguage, Latitude = LocationLatitude.ToString(), Longitude = LocationLongitude.ToString(), IsUpdate = true };

                        await UpdateWidget(JsonConvert.SerializeObject(widgetLocation));
                    }
                    else
                    {
                        await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, result.ErrorMessage,
                      AppResources.Label_OK);
                    }

                }
                await DismissLoader();
            }
            catch (Exception ex)
            {
                await DismissLoader();
                ErrorHelper.Write(ex);
            }
            return true;
        }

        /// <summary>
        /// To get all the favourite locations list
        /// </summary>
        /// <returns></returns>
        public async Task<bool> GetFavouriteLocations()
        {
            // Syncs the local table with the server's favourites for this device. An empty local
            // table gets every item. A non-empty one is cleared and refilled from the server list,
            // keeping the IsSelected mark on the station that had it. A successful but empty
            // server list leaves the local table and menu unchanged. On failure, the
            // NoLocationResponseText error clears the local table. Every other path except the
            // empty list tells the menu with station id 0.
            var result = await _locationServices.GetFavouriteLocations(GlobalConstants.DeviceId);
            if (result.IsSuccess)
            {
                FavouriteLocationsList = result.Result;
                if (_favouriteLocations != null && FavouriteLocationsList.Any())
                {
                    var favouriteData = _favouriteLocations.Get();
                    if (!favouriteData.Any())
                    {
                        foreach (var item in FavouriteLocationsList)
                        {
                            _favouriteLocations.Insert(item);
                        }
                        NavigationFavorateDataToMenu(0);
                    }
                    else if (favouriteData.Any() || (FavouriteLocationsList.Count != favouriteData.Count))
                    {
                        // Example: if station 7 was selected locally and the server list contains
                        // 7, that item is marked selected before reinsertion; if the server no
                        // longer lists 7, nothing is selected.
                        var selectedFavData = _favouriteLocations.Get().Where(a => a.IsSelected).FirstOrDefault();
                        if (selectedFavData != null)
                        {
                            _favouriteLocations.DeleteAll();
                            FavouriteLocationsList.ForEach(a => { if (a.StationId == selectedFavData.StationId) { a.IsSelected = true; } });
                            _favouriteLocations.InsertAll(FavouriteLocationsList.ToList());
                        }
                        else
                        {
                            _favouriteLocations.DeleteAll();
                            _favouriteLocations.InsertAll(FavouriteLocationsList.ToList());
                        }
                        NavigationFavorateDataToMenu(0);
                    }
                }
            }
            else
            {
                // Only this exact error text clears the local favourites; other failures leave
                // them as they are.
                if (GlobalConstants.NoLocationResponseText.Equals(result.ErrorMessage))
                {
                    _favouriteLocations.DeleteAll();
                    NavigationFavorateDataToMenu(0);
                }
                else
                {
                    NavigationFavorateDataToMenu(0);
                }
            }
            return true;
        }

        /// <summary>
        /// Hands the nearest location's coordinates, name and id to the master page view model when
        /// the master page and its MasterPageViewModel binding context exist; otherwise it does
        /// nothing.
        /// </summary>
        private void NearestLocationDataPassing(float latitude, float longitude, string stationName, int stationId)
        {
            if (App.MausamMasterPage != null)
            {
                var masterPageViewModel = App.MausamMasterPage.BindingContext as MasterPageViewModel;

                if (masterPageViewModel != null)
                {
                    masterPageViewModel.NearestLocationData(longitude, latitude, stationName, stationId);
                }
            }
        }
        /// <summary>
        /// To track the added location to favourite or not
        /// </summary>
        private void CheckedFavouriteLocationIcon()
        {
            // Shows the favourite-added icon and hides the add icon when the shown station is in
            // the local table, and does the reverse otherwise, including for an empty or null
            // table.
            var favList = _favouriteLocations.Get();
            if (favList != null && favList.Any())
            {
                var favouriteData = favList.FirstOrDefault(a => a.StationId == StateWeatherDataModel.StationId);
                if (favouriteData != null)
                {
                    FavouriteLocationSucessIconVisiblity = true;
                    LocationNavogationIconVisible = false;
                }
                else
                {
                    FavouriteLocationSucessIconVisiblity = false;
                    LocationNavogationIconVisible = true;
                }
            }
            else
            {
                FavouriteLocationSucessIconVisiblity = false;
                LocationNavogationIconVisible = true;
            }
        }

        /// <summary>
        /// Bound to the add-favourite command; without a connection it only shows an alert.
        /// </summary>
        private async void Favouritelocation()
        {
            if (!(CrossConnectivity.Current.IsConnected))
            {
                await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection, AppResources.Label_OK);
                return;
            }
            await AddFavouriteLocation(StateWeatherDataModel);
        }

        /// <summary>
        /// The callers here pass 0 after a favourites sync and the shown station's id after a load
        /// or an add; nothing happens without a MasterPageViewModel.
        /// </summary>
        private void NavigationFavorateDataToMenu(int stationId)
        {
            if (App.MausamMasterPage != null)
            {
                var masterPageViewModel = App.MausamMasterPage.BindingContext as MasterPageViewModel;
                if (masterPageViewModel != null)
                {
                    masterPageViewModel.UpDateFavouriteLocations(stationId);
                }
            }
        }

        /// <summary>
        /// Deserializes a NotificationMessage from JSON and navigates with it; this is async void,
        /// so errors are not returned to the caller.
        /// </summary>
        public async void SetPushNoticationData(string serializedData)
        {
            if (!string.IsNullOrEmpty(serializedData))
            {

                await HandleNavigation(JsonConvert.DeserializeObject<NotificationMessage>(serializedData));
            }
        }

        /// <summary>
        /// Loads weather only when the notification's StationId matches a saved favourite, compared
        /// as text (station 12 matches "12"). Unknown stations load nothing, but NotificationData
        /// is still replaced.
        /// </summary>
        public async Task HandleNavigation(NotificationMessage notificationMessage)
        {
            if (notificationMessage != null && !string.IsNullOrEmpty(notificationMessage.StationId) && NavigationService != null)
            {
                NotificationData = notificationMessage;
                List<FavouriteLocationsUI> favouritelocation = _favouriteLocations.Get();
                if (favouritelocation != null && favouritelocation.Any())
                {
                    var selectedLocation = favouritelocation.FirstOrDefault(x => x.StationId.ToString() == NotificationData.StationId);
                    if (selectedLocation != null)
                    {
                        await GetCurrentLocationDetails(selectedLocation?.Lattitude.ToString(),
                                         selectedLocation?.Longitude.ToString(), false);
                    }
                }
            }
        }

        public void HandleDeleteLocationScenerio()
        {
            // A favourite chosen in the menu closes the flyout, then loads that favourite not as
            // nearest while favourites are refreshed.
            MessagingCenter.Subscribe<MasterPageViewModel, FavouriteLocationsUI>
                (this, GlobalConstants.NavigationFavouriteDetail, async (sender, favouritedetails) =>
            {
                if (favouritedetails != null)
                {
                    var masterPage = Application.Current.MainPage as MasterPage;
                    if (masterPage != null)
                        masterPage.IsPresented = false;
                    await Task.WhenAll(GetCurrentLocationDetails(favouritedetails.Lattitude.ToString(), favouritedetails.Longitude.ToString(), false), GetFavouriteLocations());
                    return;
                }
            });

            // The int message carries a station id. Only the station currently shown triggers a
            // fallback: the nearest location when geolocation is on, else the first local
            // favourite, else the no-location view.
            MessagingCenter.Subscribe<MasterPageViewModel, int>
                (this, GlobalConstants.MessageString, async (sender, stationId) =>
                {
                    var geoloactor = CrossGeolocator.Current;
                    var favouriteList = _favouriteLocations.Get();

                    if (StateWeatherDataModel.StationId == stationId)
                    {
                        if (geoloactor.IsGeolocationAvailable && geoloactor.IsGeolocationEnabled)
                        {
                            await NearestLocationData();
                        }
                        else if (favouriteList != null && favouriteList.Any())
                        {
                            await GetCurrentLocationDetails(favouriteList[0].Lattitude.ToString(), favouriteList[0].Longitude.ToString(), false);
                        }
                        else
                        {
                            // With no position and no favourites, the title, favourite icons and
                            // details are hidden and the location-enable message shows.
                            TitleLabel = null;
                            FavouriteLocationSucessIconVisiblity = false;
                            LocationNavogationIconVisible = false;
                            LocationDetailsVisible = false;
                            IsToShowLocationEnableMessage = true;
                            PermissionMessageVisibility = true;
                        }

                    }
                });
        }

        /// <summary>
        /// Called only after the caller saw at least one favourite. It asks to turn on GPS. If the
        /// user refuses, it loads the selected favourite, or the first one when none is selected,
        /// unless GlobalConstants.NearestDataChecking is set. If GPS comes on, it loads the nearest
        /// weather. Being async void, its caller does not wait for it; exceptions show the
        /// permission message, close the loader and are logged.
        /// </summary>
        private async void HandleGeoLocationOff()
        {
            try
            {
                List<FavouriteLocationsUI> favouritelocation = _favouriteLocations.Get();
                var result = await TurnOnGPS();
                if (result == false)
                {
                    if (GlobalConstants.NearestDataChecking)
                    {
                        return;
                    }
                    var selectedLocation = favouritelocation.FirstOrDefault(a => a.IsSelected);
                    if (selectedLocation != null)
                    {
                        await GetCurrentLocationDetails(selectedLocation.Lattitude.ToString(), selectedLocation.Longitude.ToString(), false);
                    }
                    else if (favouritelocation[0] != null)
                    {
                        await GetCurrentLocationDetails(favouritelocation[0].Lattitude.ToString(), favouritelocation[0].Longitude.ToString(), false);
                    }
                }
                else
                {
                    IsToShowLocationEnableMessage = false;
                    PermissionMessageVisibility = false;
                    await NearestLocationData();
                }
            }
            catch (Exception ex)
            {
                IsToShowLocationEnableMessage = false;
                PermissionMessageVisibility = true;
                await DismissLoader();
                ErrorHelper.Write(ex);
            }
        }

        /// <summary>
        /// Shows the loader and asks LocationHelper for a position. A fix is stored as text in lat
        /// and lon, as doubles in GlobalConstants, and in the shared location model; then the
        /// weather load as nearest and the widget update run together. Without a fix, turned-off
        /// geolocation with saved favourites goes to HandleGeoLocationOff and returns here without
        /// closing the loader itself.
        /// </summary>
        public async Task NearestLocationData()
        {
            ShowLoader();
            Location location = await new LocationHelper().GetCurrentLocation();
            var favouriteList = _favouriteLocations.Get();
            if (location != null)
            {
                // ToString and the float.TryParse in GetCurrentLocationDetails both use the
                // current culture, so the decimal separator matches on the way back.
                lat = location.Latitude.ToString();
                lon = location.Longitude.ToString();
                GlobalConstants.Latitude = location.Latitude;
                GlobalConstants.Longitude = location.Longitude;
                Singleton.Instanance.LocationDataModel = new LocationsData
                {
                    Latitude = location.Latitude.ToString(),
                    Longitude = location.Longitude.ToString(),
                    Language = GlobalConstants.CurrentLanguage
                };
                PermissionMessageVisibility = false;
                var widgetLocation = new LocationsModel { Language = GlobalConstants.CurrentLanguage, Latitude = location.Latitude.ToString(), Longitude = location.Longitude.ToString(), IsUpdate = true };


                string serializedData = JsonConvert.SerializeObject(widgetLocation);
                // nearestlocation is true, so the master page's nearest entry and
                // NearestDataForLanguage are updated after a successful answer.
                await Task.WhenAll(GetCurrentLocationDetails(lat, lon, true), UpdateWidget(serializedData));
            }
            else if(location == null)
            {
                var geoloactor = CrossGeolocator.Current;

                if (!geoloactor.IsGeolocationAvailable || !geoloactor.IsGeolocationEnabled)
                {
                    if (favouriteList != null && favouriteList.Any())
                    {
                        HandleGeoLocationOff();
                        return;
                    }
                }
                // The loader closes in every null-location case; the permission message shows only
                // on iOS without when-in-use permission.
                var IsToShowLocationEnableMessageValue = Device.RuntimePlatform == "iOS" && await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>() != PermissionStatus.Granted;
                await DismissLoader();
                if (IsToShowLocationEnableMessageValue)
                {
                    IsToShowLocationEnableMessage = false;
                    PermissionMessageVisibility = true;
                }
            }
        }
        
        /// <summary>
        /// Returns at once when the flag is already set. It compares the server's release version
        /// for this platform with VersionTracking.CurrentBuild, both parsed as invariant-culture
        /// doubles. Example: "2.5" against build "2.4" pushes the popup, and the force flag decides
        /// whether it can be dismissed. A value that is not a plain number, such as "1.2.3", throws
        /// and is only logged.
        /// </summary>
        public async void CheckAppVersion()
        {
            try
            {
                if (IsUpdateAppVersionPopUpShown)
                    return;
                var result = await _mausamServices.GetAppVersionAsync(Singleton.Instanance.UserDetailsModel.PreferredLanguage);
                if (result != null)
                {
                    // Any platform other than Android uses IPhoneReleaseVersion.
                    var appVersion = Device.RuntimePlatform == Device.Android ? result.Result.AndroidReleaseVersion : result.Result.IPhoneReleaseVersion;
                    IsToForceUpdate = result.Result.IsForceUpdate.Value;
                    if (double.Parse(appVersion, CultureInfo.InvariantCulture) > double.Parse(VersionTracking.CurrentBuild, CultureInfo.InvariantCulture))
                    {
                        await _popupNavigation.PushAsync(new AppVersionPopUpPage(IsToForceUpdate), true);
                        IsUpdateAppVersionPopUpShown = true;
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorHelper.Write(ex);
            }
        }
        /// <summary>
        /// Widget Update
        /// </summary>
        /// <returns></returns>
        public async Task UpdateWidget(string value)
        {
            // Passes the JSON text to the registered IUpdateWidget implementation and awaits it.
            await DependencyService.Get<IUpdateWidget>().UpdateData(value);
        }

        /// <summary>
        /// Requests a medium-accuracy position from Xamarin.Essentials. Unsupported, disabled and
        /// denied cases, like any other exception, are logged and not rethrown, so the unawaited
        /// call in the constructor does not fault.
        /// </summary>
        private async Task CheckIn()
        {
            try
            {
                var userLocation = await Xamarin.Essentials.Geolocation.GetLocationAsync(new GeolocationRequest(GeolocationAccuracy.Medium));

                if (userLocation != null)
                {
                    // Geocoding errors are caught here so they are logged without reaching the
                    // outer handlers.
                    try
                    {
                        var locations = await Xamarin.Essentials.Geocoding.GetLocationsAsync("100 Sample Road, Example City");

                        var location = locations?.FirstOrDefault();

                        if (location != null)
                            Location.CalculateDistance(userLocation, location, DistanceUnits.Kilometers);
                    }
                    catch (FeatureNotSupportedException fnsEx)
                    {
                        ErrorHelper.Write(fnsEx);
                    }
                    catch (Exception ex)
                    {
                        ErrorHelper.Write(ex);
                    }
                }
            }
            catch (FeatureNotSupportedException ex)
            {
                ErrorHelper.Write(ex);
            }
            catch (FeatureNotEnabledException ex)
            {
                ErrorHelper.Write(ex);
            }
            catch (PermissionException ex)
            {
                ErrorHelper.Write(ex);
            }
            catch (Exception ex)
            {
                ErrorHelper.Write(ex);
            }
        }

        #endregion
    }
}
