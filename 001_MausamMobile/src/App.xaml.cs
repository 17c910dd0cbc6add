using IO.Swagger.Api;
using IO.Swagger.Client;
using IO.Swagger.Model;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Services;
using Mausam.Mobile.Services.Database;
using Mausam.Mobile.TranslateLanguage;
using Mausam.Mobile.Translations;
using Mausam.Mobile.ViewModels;
using Mausam.Mobile.Views;
using Mausam.Mobile.Views.CycloneIntegration;
using Mausam.Mobile.Views.Shared;
using Plugin.LocalNotification;
using Plugin.Multilingual;
using Prism;
using Prism.Ioc;
using Prism.Plugin.Popups;
using Prism.Unity;
using Rg.Plugins.Popup.Services;
using System;
using System.Globalization;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile
{
    public partial class App : PrismApplication
    {

        public static Prism.Ioc.IContainerProvider UnityContainer { get; private set; }

        public static Prism.Navigation.INavigationService Navigation { get; private set; }

        /// <summary>
        /// Master page reference to check whether the hambuger menu is active or not. 
        /// It is required in the context of touch gesture. If hamburger menu is open then touch gesture should be disabled.
        /// </summary>
        public static Mausam.Mobile.Views.MasterPage MausamMasterPage { get; set; }

        /// <summary>
        /// Date time that tells for how much time app was kept in background
        /// </summary>
        private DateTime _appBackgroundTime = DateTime.Now;


        public App()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        /// <param name="initializer">Platform initializer.</param>
        public App(IPlatformInitializer initializer = null) : base(initializer)
        {
        }


        /// <summary>
        /// Registers the pages that code navigates to by name, the services and the popup
        /// navigation.
        /// </summary>
        protected override void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterPopupNavigationService();
            containerRegistry.RegisterForNavigation<NavigationPage>(GlobalConstants.NavigationRoot);
            containerRegistry.RegisterForNavigation<MasterPage>(GlobalConstants.NavigationMasterPage);
            containerRegistry.RegisterForNavigation<MainPage>(GlobalConstants.NavigationMainPage);
            containerRegistry.RegisterForNavigation<DailyWeatherPopupPage>(GlobalConstants.NavigationDailyWeatherPopupPage);
            containerRegistry.RegisterForNavigation<RadarDeatilsPopupPage>(GlobalConstants.NavigationRadarDetailsPopupPage);
            containerRegistry.RegisterForNavigation<SearchLocationPopupPage>(GlobalConstants.SearchLocationPopupPage);
            containerRegistry.RegisterForNavigation<CycloneWebViewPage>(GlobalConstants.NavigationCycloneWebViewPage);
            containerRegistry.RegisterForNavigation<CycloneInformationPage>(GlobalConstants.NavigationCycloneInformationPage);

            containerRegistry.Register<IMausamServices, MausamServices>();
            containerRegistry.Register<ILocationServices, LocationServices>();
            containerRegistry.Register<ICycloneServices, CycloneServices>();
            containerRegistry.Register(typeof(IDBService<>), typeof(DBServices<>));
        }

        /// <summary>
        /// Performs the operations required after the application 
        /// is initialized.
        /// </summary>
        protected override async void OnInitialized()
        {
            try
            {
                // Request timeout for the generated API client, in milliseconds: 150000 ms is 150
                // seconds.
                Configuration.Default.Timeout = 150000;
                Configuration.Default.BasePath = GlobalConstants.CurrentBuildURL;
                InitializeComponent();
                UnityContainer = Container;
                Navigation = NavigationService;
                // The tap handler is attached here so that a notification tapped after this point
                // opens its image.
                NotificationCenter.Current.NotificationTapped += OnLocalNotificationTapped;
                GlobalConstants.IsAppRunning = true;
                // The culture is switched before the first page opens so that it loads its text in
                // Hindi. Any other preferred language keeps the device default.
                if (Singleton.Instanance.UserDetailsModel != null
                    && Singleton.Instanance.UserDetailsModel.PreferredLanguage == GlobalConstants.HindiLanguageShortCode)
                {
                    AppResources.Culture = new CultureInfo(Singleton.Instanance.UserDetailsModel.PreferredLanguage);
                    CrossMultilingual.Current.CurrentCultureInfo = AppResources.Culture;
                    DependencyService.Get<ILocalize>().SetLocale(new CultureInfo(GlobalConstants.HindiLanguageShortCode));
                }
                // The URI begins with "/", so this navigation resets the stack with the master
                // page as the root and the main page as the detail.
                await NavigationService.NavigateAsync($"/{GlobalConstants.NavigationMasterPage}/{GlobalConstants.NavigationRoot}/{GlobalConstants.NavigationMainPage}");
            }
            catch (Exception ex)
            {
                // Any failure during startup is logged and swallowed, because an exception
                // escaping an async void method would crash the app.
                ErrorHelper.Write(ex);
            }
        }

        private void OnLocalNotificationReceived(NotificationReceivedEventArgs e)
        {

        }

        private void OnLocalNotificationTapped(NotificationTappedEventArgs e)
        {
            // The notification data is used as the image to open.
            string image = e.Data;
            DependencyService.Get<IDownloader>().OpenImage(image);
        }

        protected override void OnStart()
        {
            AppCenter.Start("android={your-android-app-secret};" +
                   "ios={your-ios-app-secret}",
                   typeof(Analytics), typeof(Crashes));
        }


        protected override void OnSleep()
        {
            // Marks when the app went to the background so OnResume can measure the gap. If the
            // app is never put to sleep, the gap is measured from when the App was created.
            _appBackgroundTime = DateTime.Now;
        }

        /// <summary>
        /// Reloads the main page when coming back from the settings.
        /// Back from background and if the refresh time has passed, then refresh the data.
        /// </summary>
        protected async override void OnResume()
        {
            // When the app returns from settings, the main page is reloaded only if it is the
            // current page of the detail navigation stack.
            if (GlobalConstants.IsResumedFromSettings)
            {
                if (Application.Current.MainPage is MasterDetailPage masterDetailPage)
                {
                    if (masterDetailPage.Detail is NavigationPage navigationPage)
                    {
                        if (navigationPage.CurrentPage is MainPage mainPage)
                            await (mainPage.BindingContext as MainPageViewModel).OnPageLoaded();
                    }
                }
            }

            //Refresh data of the application if app was in background longer than the refresh time.
            TimeSpan backgroundTimeSpan = DateTime.Now - _appBackgroundTime;
            // Compares whole seconds spent in the background with
            // GlobalConstants.BackgroundRefreshTime. Only the page on top of the detail stack is
            // refreshed, and only when its binding context is a BasePageViewModel.
            if (backgroundTimeSpan.TotalSeconds > GlobalConstants.BackgroundRefreshTime)
            {
                if (Application.Current.MainPage is MasterDetailPage masterDetailPage)
                {
                    if (masterDetailPage.Detail is NavigationPage navigationPage)
                    {
                        (navigationPage.CurrentPage.BindingContext as BasePageViewModel)?.RefreshData();
                    }
                }
            }
        }

    }
}
