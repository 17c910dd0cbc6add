/*
 * Drives the app's side menu, which shows the saved favourite locations, the nearest-location
 * entry, district weather warnings, language choice and the app version. At construction it builds
 * the two language options, resolves the preferred language and posts the device id, then loads
 * favourites from the local database. Tapping a favourite makes it the single selected entry and
 * pushes its coordinates to shared state and the widget. A long press switches every entry into
 * delete mode. Deletion runs on the server first and locally only after success, and a language
 * change resets culture settings and navigation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Mausam.Mobile.Translations;
using Plugin.Multilingual;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Mausam.Mobile.Services.Database;
using Mausam.Mobile.Services.Shared;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Contracts;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.Views;
using Mausam.Mobile.Views.Popup;
using Plugin.Connectivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Mausam.Mobile.TranslateLanguage;

namespace Mausam.Mobile.ViewModels
{
    /// <summary>
    /// Flags such as IsDeleteSelected, IsDeleteMsgVisible, FavouriteLocationsList and
    /// NoFavouriteLocations are kept consistent by the methods below, which drive the menu's
    /// visible state.
    /// </summary>
    public class MasterPageViewModel : BasePageViewModel
    {
        private INavigationService _navigationService;
        private readonly ILocationServices _locationsServices;
        private IPopupNavigation _popupNavigation;
        private readonly IPageDialogService _pageDialogService;
        private IDBService<UserDetailsModel> _iDBUserDataService;
        private ObservableCollection<FavouriteLocationsUI> _favouriteLocations;
        private IDBService<FavouriteLocationsUI> _favouriteLocationsUI;
        private bool _isSelected;
        private FavouriteLocationsUI _favouriteLocationData;
        private string _selectedLanguage;
        private string _districtName;
        private bool _noFavouriteLocations;
        private bool _favouriteLocationsList;
        private bool _selectedItemBorderColor;
        private ObservableCollection<DistrictWarningModel> _warningWeatherData;
        private ObservableCollection<PopupItem> languagesList;
        private string _appVersion;
        private bool _isDeleteSelected;
        private bool _isDeleteMsgVisible;
        private EnumHelpers.TabNames _currentActiveTab;
        private bool _warningDataEmptyLabel;
        private string _currentLocation = null;

        public MasterPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
                                   ILocationServices locationsServices, IDBService<UserDetailsModel> iDBService,
                                   IPopupNavigation popupNavigation, IDBService<FavouriteLocationsUI> favouriteLocationsUI)
                                   : base(navigationService, pageDialogService, popupNavigation)
        {
            // The services are stored before IntializeData runs, because that call reads
            // _locationsServices and _favouriteLocationsUI.
            _navigationService = navigationService;
            _locationsServices = locationsServices;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
            _iDBUserDataService = iDBService;
            _favouriteLocationsUI = favouriteLocationsUI;
            AppVersion = VersionTracking.CurrentVersion;
            IntializeData();
        }
        private void IntializeData()
        {
            // The language list is built first because UserDetailsData iterates it to mark the
            // preferred language as selected.
            languagesList = new ObservableCollection<PopupItem>();
            // Both items take their initial selection from IsSelected, which is still false here,
            // so neither starts selected until UserDetailsData marks one.
            languagesList.Add(new PopupItem(Guid.NewGuid().ToString(), AppResources.EnglishLbl, IsSelected, GlobalConstants.EnglishLanguageShortCode, true));
            languagesList.Add(new PopupItem(Guid.NewGuid().ToString(), AppResources.Label_Hindi, IsSelected, GlobalConstants.HindiLanguageShortCode, false));
            // The device id is stored globally before UserDetailsData runs, since that method
            // posts it to the server.
            GlobalConstants.DeviceId = DependencyService.Get<IDeviceId>().GetDeviceId();
            UserDetailsData();
            // An empty object is created so NearestLocationData can later fill it in place and
            // UpDateFavouriteLocations can compare its StationId without a null.
            FavouriteLocationsUI = new FavouriteLocationsUI();
            // Passing 0 loads the favourites and marks only an entry whose StationId equals 0 as
            // current, so a fresh load normally highlights none.
            UpDateFavouriteLocations(0);
        }

        #region PublicProperties
        public ObservableCollection<FavouriteLocationsUI> FavouriteLocations
        {
            get { return _favouriteLocations; }
            set { SetProperty(ref _favouriteLocations, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { SetProperty(ref _isSelected, value); }
        }

        public int FavouriteLocationId { get; set; }
        public FavouriteLocationsUI FavouriteLocationsUI
        {
            get { return _favouriteLocationData; }
            set { SetProperty(ref _favouriteLocationData, value); }
        }
        public string SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }
            set
            {
                SetProperty(ref _selectedLanguage, value);
            }
        }

        public string DistrictName
        {
            get { return _districtName; }
            set { SetProperty(ref _districtName, value); }
        }
        /// <summary>
        /// True whenever CurrentLocation holds text; the CurrentLocation setter raises a change for
        /// this computed value so bindings refresh.
        /// </summary>
        public bool NearestLocationVisibility => !string.IsNullOrEmpty(CurrentLocation) ? true : false;
        public bool NoFavouriteLocations
        {
            get { return _noFavouriteLocations; }
            set { SetProperty(ref _noFavouriteLocations, value); }
        }
        public bool FavouriteLocationsList
        {
            get { return _favouriteLocationsList; }
            set { SetProperty(ref _favouriteLocationsList, value); }
        }
        public bool SelectedItemBorderColor
        {
            get { return _selectedItemBorderColor; }
            set { SetProperty(ref _selectedItemBorderColor, value); }
        }
        /// <summary>
        /// Gets or sets the weather tool data.
        /// </summary>
        /// <value>The weather tool data.</value>
        public ObservableCollection<DistrictWarningModel> WarningWeatherData
        {
            get { return _warningWeatherData; }
            set { SetProperty(ref _warningWeatherData, value); }
        }
        public string AppVersion
        {
            get
            {
                return _appVersion;
            }
            set
            {
                SetProperty(ref _appVersion, value);
            }
        }
        public int StationIdOfLocation { get; set; }

        public bool IsDeleteSelected
        {
            get { return _isDeleteSelected; }
            set
            {
                SetProperty(ref _isDeleteSelected, value);
            }
        }
        public bool IsDeleteMsgVisible
        {
            get { return _isDeleteMsgVisible; }
            set
            {
                SetProperty(ref _isDeleteMsgVisible, value);
            }
        }
        /// <summary>
        /// Computed from CurrentActiveTab, whose setter raises this name as well so the view
        /// updates when tabs switch.
        /// </summary>
        public bool IsToWarnings => CurrentActiveTab == EnumHelpers.TabNames.Warnings;

        public EnumHelpers.TabNames CurrentActiveTab
        {
            get
            {
                return _currentActiveTab;
            }
            set
            {
                // The field is set and both names are raised by hand, because IsToWarnings has no
                // setter of its own to notify.
                _currentActiveTab = value;
                RaisePropertyChanged(nameof(CurrentActiveTab));
                RaisePropertyChanged(nameof(IsToWarnings));
            }
        }

        public bool WarningDataEmptyLabel
        {
            get { return _warningDataEmptyLabel; }
            // The change is raised on every assignment, even when the value is the same.
            set { _warningDataEmptyLabel = value; RaisePropertyChanged(nameof(WarningDataEmptyLabel)); }
        }

        public string CurrentLocation
        {
            get
            {
                return _currentLocation;
            }

            set
            {
                // SetProperty notifies for CurrentLocation only, so the dependent visibility flag
                // is raised next.
                SetProperty(ref _currentLocation, value);
                RaisePropertyChanged(nameof(NearestLocationVisibility));
            }
        }
        #endregion

        #region CommandCollections

        public ICommand SelectLanguageCommand
        {
            // Each command getter returns a new Command instance on every access.
            get { return new Command(async () => await SelectLanguage()); }
        }

        public ICommand NavigateToHomeScreenCommand
        {
            get { return new Command<FavouriteLocationsUI>((location) => NavigateToHomeScreen(location)); }
        }

        public ICommand PressAndHoldLocationCommand
        {
            // A press-and-hold calls PressAndHoldLocation, which may forward to
            // NavigateToHomeScreenCommand when a single click was recorded.
            get { return new Command<FavouriteLocationsUI>((location) => PressAndHoldLocation(location)); }
        }

        public ICommand DeleteCommand
        {
            get { return new Command<FavouriteLocationsUI>((location) => DeleteLocation(location)); }
        }

        public ICommand CancelDeleteCommand
        {
            get { return new Command(() => CancelDelete()); }
        }

        public ICommand ManageCitiesCommand
        {
            get { return new Command(() => ManageCities()); }
        }

        public ICommand WarningCityCommand
        {
            get { return new Command(() => WarningCity()); }
        }

        public ICommand CycloneCommand
        {
            get { return new Command(() => DisplayCyclone()); }
        }
        #endregion

        #region PrivateMethods

        /// <summary>
        /// Display InDividulalCyclone Url
        /// </summary>
        private void DisplayCyclone()
        {
            // Without a connection the user sees an alert and no navigation is attempted.
            if (!IsConnectedToInternet())
            {
                _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection,
                    AppResources.Label_OK);
                return;
            }

            _navigationService.NavigateAsync(GlobalConstants.NavigationCycloneWebViewPage, null, true, true);
        }

        /// <summary>
        /// Opens the warning CityPage
        /// </summary>
        private void WarningCity()
        {
            // Switching the tab also flips IsToWarnings to true through the CurrentActiveTab
            // setter.
            CurrentActiveTab = EnumHelpers.TabNames.Warnings;
        }
        
        /// <summary>
        /// Opens the ManageCity page
        /// </summary>
        private void ManageCities()
        {
            // Any tab other than Warnings makes IsToWarnings false.
            CurrentActiveTab = EnumHelpers.TabNames.ManageCities;
        }

        private void NavigateToHomeScreen(FavouriteLocationsUI location)
        {
            NavigationParameters navigationParameters = new NavigationParameters();
            navigationParameters.Add("navFavouriteData", location);

            //Update recents Data
            var latestdata = new LocationsData()
            {
                Latitude = location.Lattitude.ToString(),
                Longitude = location.Longitude.ToString(),
                Language = GlobalConstants.CurrentLanguage,
            };
            // The chosen favourite's coordinates and the current language become the shared
            // location data that other screens read.
            Singleton.Instanance.LocationDataModel = latestdata;

            //update Widget Data
            var locationModel = new LocationsModel()
            {
                Language = GlobalConstants.CurrentLanguage,
                Latitude = location.Lattitude.ToString(),
                Longitude = location.Longitude.ToString(),
                IsUpdate = true
            };
            // The widget receives the same coordinates as JSON with IsUpdate set, so it refreshes
            // for this location.
            var jsonData = Newtonsoft.Json.JsonConvert.SerializeObject(locationModel);
            DependencyService.Get<IUpdateWidget>().UpdateData(jsonData);

            // Clearing every entry before marking the tapped one keeps exactly one favourite
            // selected.
            FavouriteLocations.ForEach(a => a.IsSelected = false);

            location.IsSelected = true;

            // The whole list is written back so the stored selection flags match the screen.
            _favouriteLocationsUI.UpdateAll(FavouriteLocations.ToList());


            // Listeners registered for NavigationFavouriteDetail receive the chosen location and
            // open its details.
            MessagingCenter.Send<MasterPageViewModel, FavouriteLocationsUI>(this, GlobalConstants.NavigationFavouriteDetail, location);
        }

        /// <summary>
        /// Sets all the location as the delete option dissapear.
        /// </summary>
        private void CancelDelete()
        {
            // Leaving delete mode shows the hint message again, since IsDeleteMsgVisible is the
            // inverse of IsDeleteSelected.
            IsDeleteSelected = false;
            IsDeleteMsgVisible = !IsDeleteSelected;
            foreach (var item in FavouriteLocations)
            {
                item.IsDelete = false;
            }
        }

        /// <summary>
        /// Deletes the location.
        /// </summary>
        /// <param name="location">Location.</param>
        private async void DeleteLocation(FavouriteLocationsUI location)
        {
            ShowLoader();
            // The server removal comes first and uses the location's StationId, which must hold a
            // value for this call, together with the stored device id.
            var result = await _locationsServices.RemoveUserFavouriteLocation(location.StationId.Value, GlobalConstants.DeviceId);

            if (result.IsSuccess == true)
            {
                // Local storage and the bound list are changed only after the server reports
                // success, so a failed call leaves both untouched.
                _favouriteLocationsUI?.Delete(location);
                FavouriteLocations.Remove(location);

                IsDeleteSelected = false;
                IsDeleteMsgVisible = !IsDeleteSelected;
                foreach (var item in FavouriteLocations)
                {
                    item.IsDelete = false;
                }
                // When the last favourite is removed, the hint is hidden and the empty-state view
                // replaces the list.
                if (!FavouriteLocations.Any())
                {
                    IsDeleteMsgVisible = false;
                    NoFavouriteLocations = true;
                    FavouriteLocationsList = false;
                }
                // The success alert names the removed location through its StateName.
                await _pageDialogService.DisplayAlertAsync(string.Empty, string.Format(AppResources.Label_DeletedSucessFully, location.StateName),
                                              AppResources.Label_OK);
                try
                {
                    // Listeners for MessageString get the removed station id; any exception they
                    // raise is logged and not rethrown, so the flow still reaches the loader
                    // dismissal.
                    MessagingCenter.Send(this, GlobalConstants.MessageString, location.StationId.Value);
                }
                catch (Exception exc)
                {
                    ErrorHelper.Write(exc);
                }
            }
            else
            {
                // On failure, a lost connection gives the generic connection alert, and otherwise
                // the server's error message is shown.
                if (!CrossConnectivity.Current.IsConnected)
                {
                    await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection,
                        AppResources.Label_OK);
                }
                else
                {
                    await _pageDialogService.DisplayAlertAsync(AppResources.mausamLbl, result.ErrorMessage, AppResources.Label_OK);
                }
            }

            // The loader is dismissed and the menu closed on both the success and failure paths.
            await DismissLoader();
            CloseMenu();
        }
        /// <summary>
        /// Shows the delete option on all locations, or opens the location on single click
        /// </summary>
        /// <param name="location"></param>

        private void PressAndHoldLocation(FavouriteLocationsUI location)
        {
            // When the global single-click flag is set the gesture counts as a tap and opens the
            // location instead of entering delete mode.
            if (GlobalConstants.IsSingleClick)
            {
                NavigateToHomeScreenCommand.Execute(location);
                return;
            }
            IsDeleteSelected = true;
            // Entering delete mode hides the hint message and gives a 100 ms vibration as feedback
            // before every entry shows its delete option.
            IsDeleteMsgVisible = !IsDeleteSelected;
            Vibration.Vibrate(TimeSpan.FromMilliseconds(100));
            foreach (var item in FavouriteLocations)
            {
                item.IsDelete = true;
            }
        }

        public async Task SelectLanguage()
        {
            var languageitems = new ObservableCollection<PopupItem>();
            // Any entry whose short code matches the user's preferred language is marked selected
            // so the popup opens with the current choice shown.
            languagesList.ForEach(language =>
            {
                if (language.LanguageShortCode.Equals(Singleton.Instanance.UserDetailsModel.PreferredLanguage))
                {
                    language.IsSelected = true;
                }
            });
            foreach (var item in languagesList)
            {
                languageitems.Add(new PopupItem(item.UniqueID.ToString(), item.Title, item.IsSelected,
                    item.LanguageShortCode, true));
            }
            languageitems = new ObservableCollection<PopupItem>(languageitems.OrderBy(a => a.Title));
            // The popup receives languagesList itself and reports the result to
            // OnLanguageSelected.
            await _popupNavigation.PushAsync(new SingleSelectPopupPage(languagesList,
                AppResources.Label_SelectLanguage, OnLanguageSelected));
        }

        private async void OnLanguageSelected(ObservableCollection<PopupItem> popupItems)
        {
            // The popup is closed first, then the list it returns replaces languagesList.
            await _popupNavigation.PopAsync();
            languagesList = popupItems;
            // Only the first selected item is used; if none is selected, nothing changes.
            var selectedItem = languagesList.FirstOrDefault(item => item.IsSelected);
            if (selectedItem != null)
            {
                // This lookup searches the same list that selectedItem came from, so it finds at
                // least that item.
                var currentItem = languagesList.FirstOrDefault(item => item.LanguageShortCode == selectedItem.LanguageShortCode);
                currentItem.IsSelected = true;
                // A new user model holding only the chosen title and short code replaces the
                // shared one.
                var userModel = new UserDetailsModel();
                SelectedLanguage = userModel.SelectedLanguage = selectedItem.Title;
                userModel.PreferredLanguage = selectedItem.LanguageShortCode;
                Singleton.Instanance.UserDetailsModel = userModel;

                // The shared location data keeps the global coordinates but switches to the new
                // language.
                var latestdata = new LocationsData()
                {
                    Latitude = GlobalConstants.LatitudeValue,
                    Longitude = GlobalConstants.LongitudeValue,
                    Language = selectedItem.LanguageShortCode,
                };
                Singleton.Instanance.LocationDataModel = latestdata;
                // The resource culture, the multilingual plugin culture and the platform locale
                // are all set from the new short code, so translated strings and platform
                // formatting agree.
                AppResources.Culture = new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage);
                CrossMultilingual.Current.CurrentCultureInfo = AppResources.Culture;
                GlobalConstants.Languagechanged = true;

                DependencyService.Get<ILocalize>().SetLocale(new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage));
                // The short code is saved under "currentLanguage" in the application properties
                // and persisted with SavePropertiesAsync.
                Application.Current.Properties["currentLanguage"] = selectedItem.LanguageShortCode;
                await Application.Current.SavePropertiesAsync();

                // Going back to root finishes before the absolute navigation starts; the absolute
                // path resets the stack to the master page with the main page inside it.
                await _navigationService.GoBackToRootAsync();
                await NavigationService.NavigateAsync($"/{GlobalConstants.NavigationMasterPage}/{GlobalConstants.NavigationMainPage}");
                // The cached search list is cleared once navigation has finished.
                Singleton.Instanance.SearchLocationsList = null;
                selectedItem.IsSelected = true;
            }

        }

        /// <summary>
        /// Subscribes to the events when the page is loaded.
        /// </summary>
        public override async Task OnPageLoaded()
        {
            // Loading the page only subscribes to the warning messages; nothing is reloaded here.
            SubscribeEvents();
        }

        public override Task OnPageUnloaded()
        {
            // Unloading removes the message subscriptions and disables the flyout swipe gesture.
            OnViewDisAppearing();
            ChangeGesture(false);
            return base.OnPageUnloaded();
        }

        /// <summary>
        /// Close Flyout Menu on Item selection
        /// </summary>
        private void CloseMenu()
        {
            // The flyout is closed only when the main page is a MasterPage; otherwise nothing
            // happens.
            if (Application.Current.MainPage is MasterPage masterPage)
            {
                masterPage.IsPresented = false;
            }
        }

        /// <summary>
        /// Disable Flyout Menu gesture
        /// </summary>
        private void ChangeGesture(bool value)
        {
            // The gesture setting applies only when the main page is a MasterPage.
            if (Application.Current.MainPage is MasterPage masterPage)
            {
                masterPage.IsGestureEnabled = value;
            }
        }

        /// <summary>
        /// Whenever Navigation Happens this Method pass the SelectedFavourite ID which refresh the List based on selection
        /// </summary>
        /// <param name="stationId"></param>
        public void UpDateFavouriteLocations(int stationId)
        {
            // Any refresh leaves delete mode.
            IsDeleteSelected = false;
            if (_favouriteLocationsUI != null)
            {
                // The bound collection is rebuilt from the database on each call, so entries held
                // by earlier references are replaced.
                var favouriteLocationsSQlite = _favouriteLocationsUI.Get();
                FavouriteLocations = new ObservableCollection<FavouriteLocationsUI>(favouriteLocationsSQlite);
                FavouriteLocations.ForEach(a =>
                {
                    // For example, with stationId 12 only an entry whose StationId equals 12 gets
                    // CurrentSelectedLocation set, and all others are cleared.
                    if (a.StationId.Equals(stationId))
                        a.CurrentSelectedLocation = true;
                    else
                        a.CurrentSelectedLocation = false;
                });
            }
            // The nearest-location entry is highlighted only when it is visible and its StationId
            // equals the requested id.
            if (FavouriteLocationsUI != null && NearestLocationVisibility && FavouriteLocationsUI.StationId == stationId)
                SelectedItemBorderColor = true;

            else
                SelectedItemBorderColor = false;
            // The list view is shown when at least one favourite exists, and the empty-state view
            // is shown otherwise.
            FavouriteLocationsList = FavouriteLocations != null && FavouriteLocations.Any();
            NoFavouriteLocations = !FavouriteLocationsList;
            // Taken with the line above, this always ends equal to FavouriteLocationsList, so the
            // hint appears whenever favourites exist.
            IsDeleteMsgVisible = (!NoFavouriteLocations && FavouriteLocationsList) == true ? true : false;
        }

        /// <summary>
        /// User design user details into Model 
        /// </summary>
        private async Task UserDetailsData()
        {
            var userDetailsModel = new UserDetailsModel();
            // A missing user model, an empty language or English all resolve to English; any other
            // stored code is treated as Hindi.
            if (Singleton.Instanance.UserDetailsModel == null || string.IsNullOrEmpty(Singleton.Instanance.UserDetailsModel.PreferredLanguage) || Singleton.Instanance.UserDetailsModel.PreferredLanguage == GlobalConstants.EnglishLanguageShortCode)
            {
                SelectedLanguage = AppResources.EnglishLbl;
                userDetailsModel.PreferredLanguage = GlobalConstants.EnglishLanguageShortCode;
                userDetailsModel.DeviceId = GlobalConstants.DeviceId;
            }
            else
            {
                SelectedLanguage = AppResources.Label_Hindi;
                userDetailsModel.PreferredLanguage = GlobalConstants.HindiLanguageShortCode;
            }
            // The resolved code becomes the global current language, which NavigateToHomeScreen
            // later sends with location data.
            GlobalConstants.CurrentLanguage = userDetailsModel.PreferredLanguage;
            // The shared user model is replaced with the rebuilt one rather than updated in place.
            Singleton.Instanance.UserDetailsModel = userDetailsModel;
            // The language item with the matching short code is marked selected so the language
            // popup reflects it.
            languagesList.ForEach(a =>
            {
                if ((Singleton.Instanance.UserDetailsModel.PreferredLanguage).Equals(a.LanguageShortCode))
                {
                    a.IsSelected = true;
                }
            });
            //Start to post user device Id
            await _locationsServices.PostUserDeviceId(GlobalConstants.DeviceId);
        }

        /// <summary>
        /// Assigns the Nearest Location Data
        /// </summary>
        /// <param name="longitude"></param>
        /// <param name="latitude"></param>
        /// <param name="stationName"></param>
        /// <param name="stationId"></param>
        public void NearestLocationData(float longitude, float latitude, string stationName, int stationId)
        {
            // The fields are written into the FavouriteLocationsUI object created in
            // IntializeData, and the station id is mirrored into FavouriteLocationId.
            FavouriteLocationsUI.StateName = stationName;
            FavouriteLocationsUI.Longitude = longitude;
            FavouriteLocationsUI.Lattitude = latitude;
            FavouriteLocationsUI.StationId = FavouriteLocationId = stationId;
        }
        public void OnViewDisAppearing()
        {
            UnSubscribeEvents();
        }

        public void OnViewAppearing()
        {
            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            // Warning lists come from MainPageViewModel under NavigationWarning, and the district
            // label is taken from the first warning.
            MessagingCenter.Subscribe<MainPageViewModel, ObservableCollection<DistrictWarningModel>>(this, GlobalConstants.NavigationWarning, async (sender, warningList) =>
            {
                if (warningList != null && warningList.Any())
                {
                    WarningWeatherData = warningList;
                    WarningDataEmptyLabel = false;
                    DistrictName = warningList[0].District;
                }
                else
                {
                    // For a null or empty list WarningWeatherData keeps its previous value, and
                    // only the district name and the empty-label flag change.
                    DistrictName = string.Empty;
                    WarningDataEmptyLabel = true;
                }

            });
        }
        private void UnSubscribeEvents()
        {
            // Both MessagingCenter registrations for this instance are removed by message name and
            // sender type.
            MessagingCenter.Unsubscribe<MainPageViewModel, ObservableCollection<DistrictWarningModel>>(this, GlobalConstants.NavigationWarning);
            MessagingCenter.Unsubscribe<MasterPageViewModel, FavouriteLocationsUI>(this, GlobalConstants.NavigationFavouriteDetail);
        }
        #endregion
    }
}
