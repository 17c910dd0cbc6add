/*
 * Shows a popup announcing a newer app version, with an update button that opens the platform's
 * store page and an exit button. Built with forceUpdate true, the popup ignores background taps,
 * and exit only shows an alert asking the user to update instead of closing.
 */
using System;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Translations;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace Mausam.Mobile.Views.Popup
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppVersionPopUpPage : PopupPage
    {
        private bool _isForceUpdateEnabled;
        public bool IsForceUpdateEnabled
        {
            get
            {
                return _isForceUpdateEnabled;
            }
            set
            {
                _isForceUpdateEnabled = value;
                OnPropertyChanged("IsForceUpdateEnabled");
            }
        }

        /// <summary>
        /// This constructor sets no binding context and leaves IsForceUpdateEnabled false, so exit
        /// simply pops the popup.
        /// </summary>
        public AppVersionPopUpPage()
        {
            InitializeComponent();
        }

        public AppVersionPopUpPage(bool forceUpdate)
        {
            InitializeComponent();
            // Bindings resolve against this page's own properties, and the setter's
            // OnPropertyChanged notifies them.
            BindingContext = this;
            IsForceUpdateEnabled = forceUpdate;
            CloseWhenBackgroundIsClicked = !forceUpdate;
        }

        private async void ExitButtonClicked(object sender, EventArgs e)
        {
            if (IsForceUpdateEnabled)
            {
                await DisplayAlert(AppResources.Messgae_Attention, AppResources.Message_Please_Update_App, AppResources.Label_OK);
            }
            else
            {
                await PopupNavigation.Instance.PopAsync();
            }
        }

        private void UpdateButtonClicked(object sender, EventArgs e)
        {
            // On platforms other than Android and iOS no store link opens, so the button does
            // nothing there.
            if (Device.RuntimePlatform == "Android")
            {
                Launcher.OpenAsync(GlobalConstants.GooglePlayStoreUrl);
            }
            else if (Device.RuntimePlatform == "iOS")
            {
                Launcher.OpenAsync(GlobalConstants.AppleAppStoreUrl);
            }
        }
    }
}
