using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Mausam.Mobile.Translations;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Plugin.Popups;
using Prism.Services;
using Rg.Plugins.Popup.Contracts;
using System.Windows.Input;
using Xamarin.Forms;

namespace Mausam.Mobile.ViewModels.Shared
{
    /// <summary>
    /// Radar details pop up page view model class related to radar information.
    /// </summary>
    public class RadarDeatilsPopupPageViewModel : BasePageViewModel, INavigationAware, INavigatedAware
    {
        private INavigationService _navigationService;
        private IPageDialogService _pageDialogService;
        private IPopupNavigation _popupNavigation;
        private RadarInfoModel _radarInfoModel;

        /// <summary>
        /// Constructor for radar details pop up page view model.
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="pageDialogService"></param>
        /// <param name="popupNavigation"></param>
        public RadarDeatilsPopupPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
            IPopupNavigation popupNavigation) : base(navigationService, pageDialogService, popupNavigation)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
        }
        /// <summary>
        /// Bound model that holds the radar details shown in the popup; it is set only from the
        /// "radarData" navigation parameter.
        /// </summary>
        public RadarInfoModel RadarInfoModel
        {
            get { return _radarInfoModel; }
            set { SetProperty(ref _radarInfoModel, value); }
        }
        /// <summary>
        /// Back navigation command for this page.
        /// </summary>
        public ICommand PopupBackNavigationCommand => new Command(() =>
        {
            PopupBackNavigation();
        });
        /// <summary>
        /// Method triggered when user navigate into the page to assign all values respectively.
        /// </summary>
        /// <param name="parameters"></param>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // A missing key or a value of another type leaves RadarInfoModel as it was, so the
            // popup keeps showing whatever it held before.
            if (parameters["radarData"] is RadarInfoModel radarInfoModel && radarInfoModel != null)
            {
                RadarInfoModel = radarInfoModel;
            }
        }
        /// <summary>
        /// Method to be called when clicked on the screen to go back to the main page.
        /// </summary>
        void PopupBackNavigation()
        {
            // The pop is not awaited, so the command returns before the popup has closed.
            _popupNavigation.PopAsync();
        }
    }
}
