/*
 * View model for the home page. The constructor keeps the injected services and configures the
 * shared navigation bar through the BasePageViewModel properties. It also stores the device id in
 * GlobalConstants, wires the bar's commands and asks for notification permission. The menu command
 * opens the master page flyout. The search command opens the search-location popup when connected,
 * and otherwise shows a check-connection alert. The favourite-location command shows that same
 * alert when offline.
 */
namespace Mausam.Mobile.ViewModels
{
    using Mausam.Mobile.Dependencies;
    using Mausam.Mobile.GlobalHelpers;
    using Mausam.Mobile.Models;
    using Mausam.Mobile.Services;
    using Mausam.Mobile.Services.Database;
    using Mausam.Mobile.Translations;
    using Mausam.Mobile.Views;
    using Plugin.Connectivity;
    using Prism.Navigation;
    using Prism.Plugin.Popups;
    using Prism.Services;
    using Rg.Plugins.Popup.Contracts;
    using Xamarin.Forms;
    public class HomePageViewModel : BasePageViewModel
    {
        PopupPageNavigationService _popupPageNavigationService;
        IMausamServices _mausamServices;

        IPopupNavigation _popupNavigation;
        ILocationServices _locationServices;
        IPageDialogService _pageDialogService;
        readonly IDBService<FavouriteLocationsUI> _favouriteLocations;
        public HomePageViewModel(INavigationService navigationService,
                                    IPageDialogService pageDialogService,
                                    IPopupNavigation popupNavigation,
                                    IMausamServices mausamServices,
                                    ILocationServices locationServices,
                                    PopupPageNavigationService popupPageNavigationService,
                                   IDBService<FavouriteLocationsUI> favouriteLocations) :
            base(navigationService, pageDialogService, popupNavigation)
        {
            _favouriteLocations = favouriteLocations;
            _mausamServices = mausamServices;
            _locationServices = locationServices;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
            _popupPageNavigationService = popupPageNavigationService;
            // Runs in the constructor, so the bar's icons and commands are set before Prism calls
            // any navigation callbacks.
            IntializeData();
        }


        #region Methods
        private void IntializeData()
        {
            NavigationBarVisible = true;
            LeftIconSource = "offlineMenu";
            SearchNavigationIconVisible = true;
            LocationNavogationIconVisible = true;
            MapIconSource = "offlineAdd";
            SearchIconSource = "offlineSearch";
            // Overwrites the shared GlobalConstants.DeviceId each time this view model is
            // constructed.
            GlobalConstants.DeviceId = DependencyService.Get<IDeviceId>().GetDeviceId();
            // Each command lambda calls a private handler below. The setters raise change
            // notification, so bound buttons pick up the commands.
            LeftIconCommand = new Command(() => { ShowMenu(); });
            SearchHandlerCommand = new Command(() => { SearchHandler(); });
            FavouritelocationCommand = new Command(() => { Favouritelocation(); });
            // The null-conditional skips the permission request when no platform implementation is
            // registered.
            DependencyService.Get<INotificationPermission>()?.AskForPermission();
        }

        private void ShowMenu()
        {
            // The flyout opens only when the app's MainPage is a MasterPage; otherwise the tap
            // does nothing.
            if (Xamarin.Forms.Application.Current.MainPage is MasterPage masterPage)
            {
                masterPage.IsPresented = true;
            }
        }

        private async void SearchHandler()
        {
            // Connectivity is read from the CrossConnectivity plugin rather than the base class's
            // IsConnectedToInternet. The popup is reached by the key
            // GlobalConstants.SearchLocationPopupPage.
            if (CrossConnectivity.Current.IsConnected)
            {
                await _popupPageNavigationService.NavigateAsync(GlobalConstants.SearchLocationPopupPage);
            }
            else
                await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection, AppResources.Label_OK);
        }

        private async void Favouritelocation()
        {

            if (!CrossConnectivity.Current.IsConnected)
                await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection, AppResources.Label_OK);


        }

        #endregion
    }
}
