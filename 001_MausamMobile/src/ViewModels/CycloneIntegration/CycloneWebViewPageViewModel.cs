using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Services;
using Mausam.Mobile.Services.Shared;
using Mausam.Mobile.Translations;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using Plugin.LocalNotification;
using Prism.Navigation;
using Prism.Services;
using Rg.Plugins.Popup.Contracts;
using IO.Swagger.Model;
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;
using Mausam.Mobile.Dependencies;
using Plugin.Permissions.Abstractions;

namespace Mausam.Mobile.ViewModels.CycloneIntegration
{
    /// <summary>
    /// Cyclone web view page view model class to handle cyclone web view data. 
    /// </summary>
    public class CycloneWebViewPageViewModel : BasePageViewModel
    {
        /// <summary>
        /// Private objects to use it in this class.
        /// </summary>
        private INavigationService _navigationService;
        private ILocationServices _locationsServices;
        private IPopupNavigation _popupNavigation;
        private IPageDialogService _pageDialogService;
        private ICycloneServices _cycloneServices;
        /// <summary>
        /// The downloader is taken from the DependencyService as a global instance, so every view
        /// model of this page shares it along with its event subscribers.
        /// </summary>
        IDownloader downloader = DependencyService.Get<IDownloader>(DependencyFetchTarget.GlobalInstance);
        /// <summary>
        /// Set after all downloads are queued and cleared by the first saved file, so only one
        /// alert and one notification appear for a batch.
        /// </summary>
        bool IsDownloadStarted;

        /// <summary>
        /// Private objects to use it in this class.
        /// </summary>
        string _cycloneUrl;
        double _progressValue;
        bool _isDownloading, _isDownloadVisible, _isCyclone;
        ObservableCollection<CycloneInfoObject> _nationalBulletin;
        int _bulletinPosition;

        public CycloneWebViewPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
            ILocationServices locationsServices, IPopupNavigation popupNavigation, ICycloneServices cycloneServices) : base(navigationService, pageDialogService, popupNavigation)
        {
            _navigationService = navigationService;
            _locationsServices = locationsServices;
            _pageDialogService = pageDialogService;
            _popupNavigation = popupNavigation;
            _cycloneServices = cycloneServices;
            CycloneUrl = GlobalConstants.CycloneUrl;
            // The cyclone tab is selected first; IsCyclone false means the bulletin tab is shown.
            IsCyclone = true;
            // The bulletin load is started without awaiting it, so NationalBulletin stays null
            // until the service answers, and stays null when the call fails.
            LoadNationalBulletin();
            // Each instance adds a handler to the shared downloader; OnBackClicked removes it when
            // the page closes, so earlier instances receive no later download events.
            downloader.OnFileDownloaded += OnFileDownloaded;
        }
        /// <summary>
        /// Cyclone url binding.
        /// </summary>
        public string CycloneUrl
        {
            get { return _cycloneUrl; }
            set { SetProperty(ref _cycloneUrl, value); }
        }
        /// <summary>
        /// Progress value binding.
        /// </summary>
        public double ProgressValue
        {
            get { return _progressValue; }
            set { _progressValue = value; RaisePropertyChanged(nameof(ProgressValue)); }
        }
        /// <summary>
        /// Is downloading binding.
        /// </summary>
        public bool IsDownloading
        {
            get { return _isDownloading; }
            set { _isDownloading = value; RaisePropertyChanged(nameof(IsDownloading)); }
        }
        /// <summary>
        ///  Is download visible binding.
        /// </summary>
        public bool IsDownloadVisible
        {
            get { return _isDownloadVisible; }
            set { _isDownloadVisible = value; RaisePropertyChanged(nameof(IsDownloadVisible)); }
        }
        /// <summary>
        /// IsCyclone binding.
        /// </summary>
        public bool IsCyclone
        {
            get { return _isCyclone; }
            set { _isCyclone = value; RaisePropertyChanged(nameof(IsCyclone)); }
        }
        /// <summary>
        /// National bulletin binding
        /// </summary>
        public ObservableCollection<CycloneInfoObject> NationalBulletin
        {
            get { return _nationalBulletin; }
            set { _nationalBulletin = value; RaisePropertyChanged(nameof(NationalBulletin)); }
        }
        /// <summary>
        /// Binding bulletin position.
        /// </summary>
        public int BulletinPosition
        {
            get { return _bulletinPosition; }
            set { _bulletinPosition = value; RaisePropertyChanged(nameof(BulletinPosition)); }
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
             // The flag is set before going back so the previous page can tell the user is
             // returning from the cyclone screen.
             GlobalConstants.IsFromCyclone = true;
            downloader.OnFileDownloaded -= OnFileDownloaded;
            _navigationService.GoBackAsync();
        }
        /// <summary>
        /// Info icon clicked command.
        /// </summary>
        public ICommand InfoIconClickedCommand => new Command(() =>
        {
            OnInfoIconClicked();
        });
        /// <summary>
        /// Method to be called when clicked on info icon to go to the respective note page.
        /// </summary>
        private void OnInfoIconClicked()
        {
            // Without a connection the information page is not opened, because it shows a web
            // page.
            if (!IsConnectedToInternet())
            {
                _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection, AppResources.Label_OK);
                return;
            }
            _navigationService.NavigateAsync(GlobalConstants.NavigationCycloneInformationPage);
        }
        /// <summary>
        /// Cyclone tab clicked command.
        /// </summary>
        public ICommand CycloneTabCommand => new Command(() =>
        {
            ShowCyclone();
        });
        /// <summary>
        /// Method to be called when clicked on tab to choose the cyclone web page.
        /// </summary>
        private void ShowCyclone()
        {
            IsCyclone = true;
        }
        /// <summary>
        /// Bulletin tab clicked command.
        /// </summary>
        public ICommand BulletinTabCommand => new Command(() =>
        {
            ShowBulletin();
        });
        /// <summary>
        /// Method to be called when clicked on tab to choose the bulletin web page.
        /// </summary>
        private void ShowBulletin()
        {
            IsCyclone = false;
        }
        /// <summary>
        /// Start download clicked command.
        /// </summary>
        public ICommand StartDownloadCommand => new Command(async () =>
        {
            await StartDownloadAsync();
        });
        /// <summary>
        /// Task to be called when clicked on the start download icon.
        /// </summary>
        /// <returns></returns>
        private async Task StartDownloadAsync()
        {
            try
            {
                if (!IsConnectedToInternet())
                {
                    await _pageDialogService.DisplayAlertAsync(AppResources.Label_Alert, AppResources.Label_CheckConnection, AppResources.Label_OK);
                    return;
                }
                ShowLoader();
                // Only storage permission is asked for, since the bulletins are saved to the
                // device folder.
                List<Permission> permissions = new List<Permission> { Plugin.Permissions.Abstractions.Permission.Storage };
                if (await AppPermissions.GetPermissions(permissions))
                {

                    var weblink = NationalBulletin[BulletinPosition];
                    // Every bulletin in the list is downloaded, not only the one at
                    // BulletinPosition.
                    foreach (var bulletin in NationalBulletin)
                    {
                        downloader.DownloadFile(bulletin.ImageURL, GlobalConstants.MausamFolderName);
                    }
                    // This is set right after the downloads are started, not when they finish, so
                    // the first saved file to arrive raises the alert.
                    IsDownloadStarted = true;
                }
                else
                {
                    // When the permission is refused the user may retry; OK asks again through a
                    // recursive call, and each retry shows the loader again.
                    var askAgain = await _pageDialogService.DisplayAlertAsync(AppResources.mausamLbl, AppResources.Label_PermissionMsg,
                        AppResources.Label_OK, AppResources.Label_Cancel);

                    if (askAgain)
                    {
                        await StartDownloadAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Also a tap before the bulletins have loaded, or with none to download.
                ErrorHelper.Write(ex);
            }

            finally
            {
                // The loader is dismissed in every case, including an early return without a
                // connection and after a refused permission.
                await DismissLoader();
                
            }
        }
        /// <summary>
        /// Sets the progress shown by the view, for example 0.5 for half done, assuming the caller
        /// reports a fraction.
        /// </summary>
        internal void ReportProgress(double value) => ProgressValue = value;

        void OnFileDownloaded(object sender, DownloadEventArgs e)
        {
            // A failed save shows a failure alert for every failing file, while success alerts
            // only for the first saved file of a batch.
            if (e.FileSaved)
            {
                if (IsDownloadStarted)
                {
                    IsDownloadStarted = false;
                    Application.Current.MainPage.DisplayAlert(AppResources.mausamLbl, AppResources.Label_Save, AppResources.Label_OK);
                    // The sender is cast to WebClient, so the downloader must raise this event
                    // with the WebClient as sender and the saved path in its "filePath" query
                    // string entry.
                    string filePath = ((WebClient)sender).QueryString["filePath"];
                    // A fixed notification id of 100 means each later notification replaces the
                    // earlier one instead of adding another.
                    var notification = new NotificationRequest
                    {
                        NotificationId = 100,
                        Title = AppResources.mausamLbl,
                        Description = AppResources.DownloadedMsg,
                        ReturningData = filePath // Returning data when tapped on notification.
                    };
                    NotificationCenter.Current.Show(notification);

                }
            }
            else
            {
                _pageDialogService.DisplayAlertAsync(AppResources.mausamLbl, AppResources.Label_SaveFailed, AppResources.Label_Close);
            }
        }

        private async void LoadNationalBulletin()
        {
            var cycloneData = await _cycloneServices.GetNationalBulletin();
            if (cycloneData.IsSuccess)
            {
                // The list is replaced as a whole, so the view gets one change for the new
                // collection rather than one per item.
                NationalBulletin = new ObservableCollection<CycloneInfoObject>(cycloneData.Result.NationalBulletins);

            }
        }
    }
}
