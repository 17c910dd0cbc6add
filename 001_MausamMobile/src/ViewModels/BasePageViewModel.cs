/*
 * Base class for Prism page view models. It holds bindable navigation-bar state: icons, title,
 * visibility flags and commands. Derived view models set this state, pages bind to it, and each
 * setter raises change notification through SetProperty. Prism's navigation and lifecycle
 * callbacks store the incoming parameters in PageParameters, forward to a virtual Task hook that
 * subclasses override, or both. Helper methods show alerts through the dialog service, push or pop
 * a loader popup, set busy state on the main thread and report whether the device has internet
 * access.
 */
namespace Mausam.Mobile.ViewModels
{
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows.Input;
    using Mausam.Mobile.GlobalHelpers;
    using Mausam.Mobile.Views.Popup;
    using Prism.Mvvm;
    using Prism.Navigation;
    using Prism.Services;
    using Rg.Plugins.Popup.Contracts;
    using Xamarin.Essentials;
    using Xamarin.Forms;

    /// <summary>
    /// Implementing Prism's navigation and application-lifecycle interfaces is what lets the
    /// framework call OnNavigatingTo, OnNavigatedTo, OnNavigatedFrom, OnSleep and OnResume on this
    /// view model.
    /// </summary>
    public abstract class BasePageViewModel : BindableBase, INavigationAware, INavigatedAware, Prism.AppModel.IApplicationLifecycleAware
    {
        protected readonly INavigationService NavigationService;
        protected readonly IPageDialogService PageDialogService;
        protected readonly IPopupNavigation PopupNavigation;

        /// <summary>
        /// OnNavigatingTo, OnNavigatedTo and OnNavigatedFrom all overwrite this, so it holds
        /// whichever parameters arrived last, including the outgoing ones after navigating away.
        /// </summary>
        public INavigationParameters PageParameters { get; set; }

        public BasePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IPopupNavigation popupNavigation)
        {
            this.NavigationService = navigationService;
            this.PageDialogService = pageDialogService;
            this.PopupNavigation = popupNavigation;
        }

        private bool _isBusy;
        public bool IsBusy
        {
            get { return _isBusy; }
            set { SetProperty(ref _isBusy, value); }
        }

        private string _busyMessage;
        public string BusyMessage { get { return _busyMessage; } set { SetProperty(ref _busyMessage, value); } }

        private string _leftIconSource;
        public string LeftIconSource { get { return _leftIconSource; } set { SetProperty(ref _leftIconSource, value); } }

        private string _titleLabel;
        public string TitleLabel { get { return _titleLabel; } set { SetProperty(ref _titleLabel, value); } }

        private bool _isLoading;
        public bool IsLoading
        {
            get { return _isLoading; }
            set { SetProperty(ref _isLoading, value); }
        }

        private bool _navigationBarVisible;
        public bool NavigationBarVisible
        {
            get { return _navigationBarVisible; }
            set { SetProperty(ref _navigationBarVisible, value); }
        }

        private bool _searchNavigationIconVisible;
        public bool SearchNavigationIconVisible
        {
            get { return _searchNavigationIconVisible; }
            set { SetProperty(ref _searchNavigationIconVisible, value); }
        }

        private string _searchIconSource;
        public string SearchIconSource
        {
            get { return _searchIconSource; }
            set { SetProperty(ref _searchIconSource, value); }
        }

        private bool _locationNavogationIconVisible;
        public bool LocationNavogationIconVisible
        {
            get { return _locationNavogationIconVisible; }
            set { SetProperty(ref _locationNavogationIconVisible, value); }
        }

        private bool _favouriteLocationSucessIconVisiblity;
        public bool FavouriteLocationSucessIconVisiblity
        {
            get { return _favouriteLocationSucessIconVisiblity; }
            set { SetProperty(ref _favouriteLocationSucessIconVisiblity, value); }
        }

        private string _backgroundImage;
        public string BackgroundImage
        {
            get { return _backgroundImage; }
            set { SetProperty(ref _backgroundImage, value); }
        }

        private string _mapIconSource;
        public string MapIconSource
        {
            get { return _mapIconSource; }
            set { SetProperty(ref _mapIconSource, value); }
        }

        private string _favouriteLocationIconSource;
        public string FavouriteLocationIconSource
        {
            get { return _favouriteLocationIconSource; }
            set { SetProperty(ref _favouriteLocationIconSource, value); }
        }

        private ICommand _leftIconCommand;
        public ICommand LeftIconCommand
        {
            get { return _leftIconCommand; }
            set { SetProperty(ref _leftIconCommand, value); }
        }

        private ICommand _searchHandlerCommand;
        public ICommand SearchHandlerCommand
        {
            get { return _searchHandlerCommand; }
            set { SetProperty(ref _searchHandlerCommand, value); }
        }

        private ICommand _favouritelocationCOmmand;
        public ICommand FavouritelocationCommand
        {
            get { return _favouritelocationCOmmand; }
            set { SetProperty(ref _favouritelocationCOmmand, value); }
        }

        private ICommand _navItem1Command;
        public ICommand NavItem1Command
        {
            get { return _navItem1Command; }
            set { SetProperty(ref _navItem1Command, value); }
        }

        /// <summary>
        /// The interface method returns void, so the hook is awaited inside an async void body.
        /// Prism does not wait for the hook, and an exception from it is not returned to Prism.
        /// </summary>
        public async void OnResume()
        {
            await OnApplicationResumed();
        }

        public async void OnSleep()
        {
            await OnApplicationSuspended();
        }

        public virtual async void OnNavigatedFrom(INavigationParameters parameters)
        {
            PageParameters = parameters;
        }

        /// <summary>
        /// Parameters are stored before OnPageLoaded runs so that overrides of OnPageLoaded can
        /// read PageParameters. An override of this method that does not call base skips both
        /// steps.
        /// </summary>
        public virtual async void OnNavigatedTo(INavigationParameters parameters)
        {
            PageParameters = parameters;
            await OnPageLoaded();
        }

        /// <summary>
        /// Runs before the page is shown and only records the parameters; the awaited completed
        /// task adds no work.
        /// </summary>
        public async void OnNavigatingTo(INavigationParameters parameters)
        {
            PageParameters = parameters;
            await Task.FromResult(0);
        }

        public virtual void RefreshData()
        {
        }

        public async void Destroy()
        {
            await OnPageDestroyed();
        }

        public Task<INavigationResult> GoBackAsync()
        {
            // When NavigationService is null, the null-conditional yields a null task and no
            // navigation happens.
            return this.NavigationService?.GoBackAsync();
        }

        /// <summary>
        /// Updates are queued onto the UI thread because the properties are bound to the view.
        /// IsBusy may still hold its old value when this method returns.
        /// </summary>
        public void SetBusyMessage(string message)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IsBusy = true;
                BusyMessage = message;
            });
        }

        /// <summary>
        /// Also resets BusyMessage to an empty string, so a later busy state does not show stale
        /// text.
        /// </summary>
        public void SetNotBusy()
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                IsBusy = false;
                BusyMessage = "";
            });
        }

        /// <summary>
        /// The virtual hooks default to already-completed tasks; derived view models override the
        /// ones they need.
        /// </summary>
        public virtual async Task OnPageLoaded()
        {
            await Task.FromResult(0);
        }

        public virtual async Task OnPageUnloaded()
        {
            await Task.FromResult(0);
        }

        public virtual async Task OnPageDestroyed()
        {
            await Task.FromResult(0);
        }

        public virtual async Task OnApplicationSuspended()
        {
            await Task.FromResult(0);
        }

        public virtual async Task OnApplicationResumed()
        {
        }

        public async Task ShowMessageBox(string title, string message, string cancelButtonText)
        {
            await PageDialogService.DisplayAlertAsync(title, message, cancelButtonText);
        }

        /// <summary>
        /// Resolves to true when the OK button is chosen and false when the cancel button is
        /// chosen.
        /// </summary>
        public async Task<bool> ShowMessageBoxWithResult(string title, string message, string okButtonText, string cancelButtonText)
        {
            return await PageDialogService.DisplayAlertAsync(title, message, okButtonText, cancelButtonText);
        }

        /// <summary>
        /// Covers the gap between the stack check and the end of PushAsync, when the new popup may
        /// not yet be in PopupStack. Without it, a second ShowLoader call during that await could
        /// push a second loader.
        /// </summary>
        bool isLoaderDialogCommitting;
        public async void ShowLoader()
        {
            // Pushes only when no CustomLoaderPopupPage is on the stack and no push is already in
            // progress.
            if (!PopupNavigation.PopupStack.Any(P => P.GetType() == typeof(CustomLoaderPopupPage)) && !isLoaderDialogCommitting)
            {
                isLoaderDialogCommitting = true;
                await this.PopupNavigation.PushAsync(new CustomLoaderPopupPage());
                isLoaderDialogCommitting = false;
            }
        }

        public async Task DismissLoader()
        {
            try
            {
                // If PopupStack is null, the comparison null > 0 is false, so the block is
                // skipped.
                if (this.PopupNavigation.PopupStack?.Count > 0)
                {
                    if (this.PopupNavigation.PopupStack.Any(P => P.GetType() == typeof(CustomLoaderPopupPage)))
                    {
                        // Once a loader is found, every popup on the stack is popped, not only the
                        // loader.
                        await this.PopupNavigation.PopAllAsync();
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from popping are logged and swallowed, so callers of DismissLoader never
                // see them.
                ErrorHelper.Write(ex);
            }
        }

        public bool IsConnectedToInternet()
        {
            // Only NetworkAccess.Internet counts as connected; constrained, local-only or unknown
            // access all return false.
            return Connectivity.NetworkAccess == NetworkAccess.Internet;
        }
    }
}
