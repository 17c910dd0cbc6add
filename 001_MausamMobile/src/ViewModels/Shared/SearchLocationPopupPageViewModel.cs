using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Mausam.Mobile.Services.Shared;
using Mausam.Mobile.Translations;
using Prism.Plugin.Popups;
using Xamarin.Forms;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Prism.Navigation;
using Mausam.Mobile.GlobalHelpers;
using Xamarin.Essentials;
using Rg.Plugins.Popup.Contracts;
using Prism.Services;

namespace Mausam.Mobile.ViewModels.Shared
{
    /// <summary>
    /// Search location pop up page class related to search a location.
    /// </summary>
    public class SearchLocationPopupPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Private objects to use it in this class.
        /// </summary>
        private INavigationService _navigationService;
        private IPageDialogService _pageDialogService;
        /// <summary>
        /// Popup navigation member object.
        /// </summary>
        private IPopupNavigation _popupNavigation;
        private ILocationServices _locationServices;
        private IMausamServices _mausamServices;
        PopupPageNavigationService _popupPageNavigationService;

        /// <summary>
        /// Private observable collection objects to hold search location data.
        /// </summary>
        private ObservableCollection<LocationModel> _searchLocationData;
        private LocationModel _stateData;
        private string _searchText;
        private bool _listViewVisibility;
        private LocationModel _selectedItem;
        private bool _searchIconVisibility;
        private bool _clearIconVisibility;
        /// <summary>
        /// Constructor for search location pop up page view model.
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="popupNavigation"></param>
        /// <param name="pageDialogService"></param>
        /// <param name="popupPageNavigationService"></param>
        /// <param name="locationServices"></param>
        /// <param name="mausamServices"></param>
        public SearchLocationPopupPageViewModel(INavigationService navigationService, IPopupNavigation popupNavigation,
            IPageDialogService pageDialogService, PopupPageNavigationService popupPageNavigationService, ILocationServices locationServices,
            IMausamServices mausamServices) : base(navigationService, pageDialogService, popupNavigation)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
            _popupPageNavigationService = popupPageNavigationService;
            _locationServices = locationServices;
            _mausamServices = mausamServices;
        }
        /// <summary>
        /// Binding search location data.
        /// </summary>
        public ObservableCollection<LocationModel> SearchLocationData
        {
            get { return _searchLocationData; }
            set { SetProperty(ref _searchLocationData, value); }
        }
        /// <summary>
        /// Binding state data.
        /// </summary>
        public LocationModel StateData
        {
            get { return _stateData; }
            set { SetProperty(ref _stateData, value); }
        }
        /// <summary>
        ///  Binding search text.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { SetProperty(ref _searchText, value); }
        }
        /// <summary>
        /// Binding list view visibility.
        /// </summary>
        public bool ListViewVisibility
        {
            get { return _listViewVisibility; }
            set { SetProperty(ref _listViewVisibility, value); }
        }
        /// <summary>
        /// Binding selected item.
        /// </summary>
        public LocationModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // A null assignment is ignored, so clearing the list selection from the view never
                // triggers navigation.
                if (value != null)
                {
                    SetProperty(ref _selectedItem, value);
                    // Selecting a row navigates right away, so picking an item and picking a
                    // location are the same action.
                    NavigateToHomeScreen(_selectedItem);
                    // The backing field is reset without raising a change, so choosing the same
                    // location again still reaches the setter with a new value instead of being
                    // dropped as unchanged.
                    _selectedItem = null;
                }
            }
        }
        /// <summary>
        /// Binding search icon visibility.
        /// </summary>
        public bool SearchIconVisibility
        {
            get
            {
                return _searchIconVisibility;
            }
            set
            {
                // These setters raise a change even when the value is the same, unlike the
                // SetProperty based properties.
                _searchIconVisibility = value;
                RaisePropertyChanged(nameof(SearchIconVisibility));
            }
        }
        /// <summary>
        /// Binding clear icon visibility.
        /// </summary>
        public bool ClearIconVisibility
        {
            get
            {
                return _clearIconVisibility;
            }
            set
            {
                _clearIconVisibility = value;
                RaisePropertyChanged(nameof(ClearIconVisibility));
            }
        }
        /// <summary>
        /// Navigate to home screen command.
        /// </summary>
        public ICommand NavigateToHomeScreenCommand => new Command<LocationModel>((locationModel) =>
        {
            NavigateToHomeScreen(locationModel);
        });
        /// <summary>
        ///  Cancel icon clicked command.
        /// </summary>
        public ICommand CancelIconClickedCommand => new Command(() =>
        {
            CancelIconClicked();
        });
        /// <summary>
        /// Load search data command.
        /// </summary>
        public ICommand LoadSearchDataCommand => new Command(async () =>
        {
            await LoadSearchData();
        });
        /// <summary>
        /// Clear text command.
        /// </summary>
        public ICommand ClearTextCommand => new Command(async () =>
        {
            await ClearText();
        });
        /// <summary>
        /// Task to clear search text.
        /// </summary>
        /// <returns></returns>
        private Task ClearText()
        {
            SearchText = string.Empty;
            // Clearing the text swaps the icons back to the search icon, the state of an empty
            // search box.
            ClearIconVisibility = false;
            SearchIconVisibility = true;
            return Task.CompletedTask;
        }
        /// <summary>
        /// Method to be called while choosing the location from the search page.
        /// </summary>
        /// <param name="locationModel"></param>
        private void NavigateToHomeScreen(LocationModel locationModel)
        {
            // The list is hidden before going back, so it is not left visible if the popup is
            // shown again with this view model.
            ListViewVisibility = false;
            // The key is spelled "homeSreen"; the page that receives the chosen location must read
            // the same spelling.
            var navigationParameters = new NavigationParameters
            {
                { "homeSreen", locationModel }
            };
            _popupPageNavigationService.GoBackAsync(navigationParameters);
        }
        /// <summary>
        /// Task to be called to check if search items available.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> LoadSearchData()
        {
            // All locations are fetched on each call, and filtering by SearchText is not done
            // here.
            var locationValues = await _mausamServices.GetAllLocations();

            if (locationValues.IsSuccess)
            {
                ListViewVisibility = true;
                SearchLocationData = locationValues.Result;
            }
            else
                await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, locationValues.ErrorMessage, AppResources.Label_OK);
            // The result is always true, whether the load succeeded or not.
            return true;
        }
        /// <summary>
        /// Method to be called when clicked on the screen to go back to the previous page.
        /// </summary>
        private void CancelIconClicked()
        {
            _popupNavigation.PopAsync();
        }
        /// <summary>
        /// Method to be called when page loads.
        /// </summary>
        /// <returns></returns>
        public override async Task OnPageLoaded()
        {
            // The location list is loaded each time the page loads, so it is fetched again for
            // each time the popup is opened.
            await LoadSearchData();
        }
    }
}
