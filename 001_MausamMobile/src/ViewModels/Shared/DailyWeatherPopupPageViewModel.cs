using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Mausam.Mobile.Translations;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Plugin.Popups;
using Prism.Services;
using Rg.Plugins.Popup.Contracts;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace Mausam.Mobile.ViewModels.Shared
{
    /// <summary>
    /// Daily weather pop up page view model class related to weather details.
    /// </summary>
    public class DailyWeatherPopupPageViewModel : BasePageViewModel, INavigationAware, INavigatedAware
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

        /// <summary>
        /// Private observable collection objects to hold warning data.
        /// </summary>
        private ObservableCollection<WarningModel> _warningModel;
        private WarningModel _warningData;
        private string _warningMessage;
        private string _backgroundColor;

        /// <summary>
        /// Constructor for daily weather pop up page view model.
        /// </summary>
        /// <param name="navigationService"></param>
        /// <param name="pageDialogService"></param>
        /// <param name="popupNavigation"></param>
        public DailyWeatherPopupPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
            IPopupNavigation popupNavigation) : base(navigationService, pageDialogService, popupNavigation)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
        }
        /// <summary>
        /// Binding warning model.
        /// </summary>
        public ObservableCollection<WarningModel> WarningModel
        {
            get { return _warningModel; }
            set { SetProperty(ref _warningModel, value); }
        }
        /// <summary>
        /// Binding warning data.
        /// </summary>
        public WarningModel WarningData
        {
            get { return _warningData; }
            set { SetProperty(ref _warningData, value); }
        }
        /// <summary>
        /// Binding warning message.
        /// </summary>
        public string WarningMessage
        {
            get { return _warningMessage; }
            set { SetProperty(ref _warningMessage, value); }
        }
        /// <summary>
        /// Background color binding.
        /// </summary>
        public string BackgroundColor
        {
            get { return _backgroundColor; }
            set { SetProperty(ref _backgroundColor, value); }
        }
        /// <summary>
        /// Back navigation command for this page.
        /// </summary>
        public ICommand PopupBackNavigationCommand => new Command(() =>
        {
            PopupBackNavigation();
        });

        /// <summary>
        /// Method to be called when clicked on the screen to go back to the main page.
        /// </summary>
        private void PopupBackNavigation()
        {
            // The popup is closed before the main page is checked, and the pop is not awaited, so
            // the version check may start while the popup is still animating away.
            _popupNavigation.PopAsync();
            // The version check only runs when the app's root is a MasterDetailPage whose detail
            // is a NavigationPage showing the main page; any other layout skips it silently.
            if(Application.Current.MainPage is MasterDetailPage masterDetailPage && masterDetailPage.Detail is NavigationPage navigationPage)
            {
                if (navigationPage.CurrentPage.BindingContext is MainPageViewModel mainPageViewModel)
                {
                    mainPageViewModel.CheckAppVersion();
                }
            }
        }
        /// <summary>
        /// Method triggered when user navigate into the page to assign all values respectively.
        /// </summary>
        /// <param name="parameters"></param>
        public override async void OnNavigatedTo(INavigationParameters parameters)
        {
            // The navigation parameter must be an ObservableCollection of WarningModel with at
            // least one entry; a missing key, another type or an empty collection leaves every
            // binding unchanged.
            if (parameters["weatherData"] is ObservableCollection<WarningModel> warningModel && warningModel != null && warningModel.Any())
            {
                WarningModel = warningModel;
                // The first warning feeds WarningData, so it must be read only after the emptiness
                // check above.
                WarningData = WarningModel[0];

                if (WarningModel.Count == 1)
                {
                    WarningMessage = WarningData.Message;
                }
                else
                {
                    // With several warnings the messages are joined with a blank line between
                    // them, so two warnings "A" and "B" show as "A\n\nB".
                    WarningMessage = string.Join("\n\n", WarningModel.Select(warning => warning.Message));
                }
            }
        }
    }
}
