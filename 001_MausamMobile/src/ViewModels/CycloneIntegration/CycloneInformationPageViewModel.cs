using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Services;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Contracts;
using System.Windows.Input;
using Xamarin.Forms;

namespace Mausam.Mobile.ViewModels.CycloneIntegration
{
    /// <summary>
    /// Cyclone information page view model class to handle cyclone information data. 
    /// </summary>
    public class CycloneInformationPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Private objects to use it in this class.
        /// </summary>
        private INavigationService _navigationService;
        private ILocationServices _locationsServices;
        private IPopupNavigation _popupNavigation;
        private IPageDialogService _pageDialogService;
        string _cycloneUrl;
        /// <summary>
        /// Address of the page shown in the cyclone information view; it is set once in the
        /// constructor.
        /// </summary>
        public string CycloneUrl
        {
            get { return _cycloneUrl; }
            set { SetProperty(ref _cycloneUrl, value); }
        }
        /// <summary>
        /// Back button clicked command.
        /// </summary>
        public ICommand BackClickedCommand => new Command(() =>
        {
            OnBackClicked();
        });
        /// <summary>
        /// Method to be called when clicked on the screen to go back to the previous page.
        /// </summary>
        private void OnBackClicked()
        {
         // The back navigation is not awaited, so the command returns before the page is removed.
         _navigationService.GoBackAsync();

        }
        /// <summary>
        /// Constructor for cyclone information page view model.
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="pageDialogService"></param>
        /// <param name="locationsServices"></param>
        /// <param name="popupNavigation"></param>
        public CycloneInformationPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
            ILocationServices locationsServices, IPopupNavigation popupNavigation) : base(navigationService, pageDialogService, popupNavigation)
        {
            _navigationService = navigationService;
            _locationsServices = locationsServices;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
            // The URL comes from a shared constant, so every instance shows the same information
            // page.
            CycloneUrl = GlobalConstants.CycloneInfoUrl;
        }
    }
}
