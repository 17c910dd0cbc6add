/*
 * Drives the app's Android head end to end through the PhoneTest base, and every test here follows
 * the same order: it sets DeviceState, the fake server or stub switches, then calls Boot, acts on
 * the app, its widgets, notifications or renderers, and passes a predicate to Phone.Settle before
 * it asserts. Tests that call EndApp and then Boot or a widget click check what outlives the
 * restart, such as a saved favourite or a placed widget. The private helpers at the end wait on
 * tasks, read widget texts, capture console output and search element trees, and TouchParent
 * records what a renderer asks of its parent view.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidLauncher;
using Firebase.Messaging;
using IO.Swagger.Model;
using Mausam.Mobile;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.Droid;
using Mausam.Mobile.Droid.Helpers;
using Mausam.Mobile.Droid.Renderers;
using Mausam.Mobile.Droid.WidgetHelper;
using Mausam.Mobile.TranslateLanguage;
using Mausam.Mobile.ViewModels;
using Mausam.Mobile.Views;
using Mausam.Mobile.Views.CycloneIntegration;
using Mausam.Mobile.Views.Shared;
using Microsoft.Extensions.DependencyInjection;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Xunit;
using DroidResources = Mausam.Mobile.Droid.Translations.AppResources;
using Drawable = Mausam.Mobile.Droid.Resource.Drawable;
using Id = Mausam.Mobile.Droid.Resource.Id;

namespace Mausam.Tests
{
    public class AndroidHeadTests : PhoneTest
    {
        [Fact]
        public void DeviceIdAndFirebaseTokenReachTheServer()
        {
            // The id is set before Boot, so the server can know the device as soon as the app
            // starts; the token is delivered only afterwards and must then be filed under that
            // same id.
            DeviceState.AndroidId = "head-device";
            Boot();
            var devices = Server.Services.GetRequiredService<MausamServer.DeviceStore>();
            Assert.True(devices.Knows("head-device"));
            FirebaseMessagingService.DeliverToken("head-token");
            Phone.Settle(() => devices.Token("head-device") == "head-token");
        }

        [Fact]
        public void TappedPushOpensThatFavouriteStation()
        {
            // The favourite is saved while the app boots in Delhi, and then the app restarts in
            // Mumbai, so only the push can bring Delhi back.
            DeviceState.Location = ParseLocation(Delhi);
            Boot();
            int delhi = Phone.MainViewModel.StateWeatherDataModel.StationId;
            Phone.MainViewModel.FavouritelocationCommand.Execute(null);
            Phone.Settle(() => Phone.MainViewModel.FavouriteLocationSucessIconVisiblity);
            EndApp();
            DeviceState.Location = ParseLocation(Mumbai);
            Boot();
            // The keys are taken before the push, so the new notification is the one key missing
            // from this list; Single also fails if the push posted more than one.
            var before = NotificationManager.Posted.Keys.ToList();
            // The message carries the Delhi station id as text, with a title and body that must
            // reach the posted notification unchanged.
            FirebaseMessagingService.DeliverMessage(new Dictionary<string, string> { ["stationId"] = delhi.ToString(), ["title"] = "Heavy rain", ["body"] = "Stay in" });
            Phone.Settle(() => NotificationManager.Posted.Keys.Except(before).Any());
            int id = NotificationManager.Posted.Keys.Except(before).Single();
            Assert.Equal("Heavy rain", NotificationManager.Posted[id].Title);
            Assert.Equal("Stay in", NotificationManager.Posted[id].Text);
            NotificationManager.Tap(id);
            // The station id changes first; the extra Settle then has to run before the state name
            // can be checked.
            Phone.Settle(() => Phone.MainViewModel.StateWeatherDataModel.StationId == delhi);
            Phone.Settle();
            Assert.Equal("New Delhi", Phone.MainViewModel.StateWeatherDataModel.WeatherState);
        }

        [Fact]
        public void WidgetShowsTheSavedLocationAndFollowsTheApp()
        {
            Boot();
            int id = AppWidgetManager.PlaceWidget(typeof(Widget_White_Provider));
            Phone.Settle(() => WidgetText(id, Id.txt_weather_state) == "Mumbai");
            // At this point the widget's texts must match the app's reading for Mumbai, and the
            // updated line must read like "Updated 05 June 2024".
            Assert.Equal("29.2°", WidgetText(id, Id.txt_degree));
            Assert.Matches(@"^Updated \d\d \w+ \d{4}$", WidgetText(id, Id.txt_updated_at));
            Assert.Equal(ViewStates.Gone, AppWidgetManager.HomeScreen[id].Visibilities[Id.widget_msg_view]);

            // A second widget placed: both show the refresh icon, not the loader.
            int second = AppWidgetManager.PlaceWidget(typeof(Widget_White_Provider));
            Phone.Settle(() => WidgetText(second, Id.txt_weather_state) == "Mumbai");
            // Both the first and the second widget must have their loader hidden once the second
            // shows data; the second is then removed, so only the first is clicked below.
            Assert.All(new[] { id, second }, widget => Assert.Equal(ViewStates.Gone, AppWidgetManager.HomeScreen[widget].Visibilities[Id.widget_loader]));
            AppWidgetManager.RemoveWidget(second);

            // The server's reading changes; the refresh icon fetches it.
            Server.Services.GetRequiredService<MausamServer.MausamData>().Stations.Single(s => s.Id == 43003).Observation.Temp = 30.5;
            AppWidgetManager.HomeScreen[id].Click(Id.image_refresh);
            Phone.Settle(() => WidgetText(id, Id.txt_degree) == "30.5°");

            // The wake-up alarm finds no widget timer running and says so.
            string said = Printed(() =>
            {
                // The broadcast and the work it sets off run inside Printed, so their console
                // output is captured and checked below.
                Android.App.Application.Context.SendBroadcast(new Intent(WidgetConsts.ActionWakeup));
                Phone.Settle(() => true);
            });
            Assert.Contains("Widget updating does not run", said);

            // With the app closed, the user is in Delhi and taps the widget: the app opens there
            // and the widget follows it.
            EndApp();
            // The location changes while the app is closed, so the root click has to start the
            // app, which must then show New Delhi and move the widget to it with the expected
            // weather image.
            DeviceState.Location = ParseLocation(Delhi);
            AppWidgetManager.HomeScreen[id].Click(Id.lay_widget_root);
            Phone.Settle();
            Phone.Settle(() => WidgetText(id, Id.txt_weather_state) == "New Delhi");
            Assert.Equal(Drawable.n05h, AppWidgetManager.HomeScreen[id].Images[Id.image_weather_layer]);

            // Started again offline, the app hands the widget its "No internet" message.
            EndApp();
            // Going offline before Boot means the widget gets the app's no-internet text and its
            // message view becomes visible.
            DeviceState.Online = false;
            Boot();
            Phone.Settle(() => WidgetText(id, Id.txt_msg) == DroidResources.Label_NoInternet);
            Assert.Equal(ViewStates.Visible, AppWidgetManager.HomeScreen[id].Visibilities[Id.widget_msg_view]);
        }

        [Fact]
        public void WidgetShowsMessagesWithoutLocationOrNetwork()
        {
            DeviceState.LocationEnabled = false;
            // Location is off and the settings prompt is refused, so the views the widget builds
            // carry the no-weather message, and isWidgetUpdated stays false.
            Android.Gms.Location.LocationServices.AcceptSettingsDialog = false;
            Boot();
            RemoteViews views = Done(WidgetData.BuildRemoteViews(Android.App.Application.Context));
            Assert.Equal(DroidResources.Label_NoWeather, views.Texts[Id.txt_msg]);
            Assert.Equal(ViewStates.Visible, views.Visibilities[Id.widget_msg_view]);
            Assert.False(WidgetData.isWidgetUpdated);

            EndApp();
            DeviceState.LocationEnabled = true;
            Boot();
            // The network goes down after Boot, so the app has started, but the widget's build
            // sees no network: it gets the no-internet text and no state text.
            DeviceState.Online = false;
            views = Done(WidgetData.BuildRemoteViews(Android.App.Application.Context));
            Assert.Equal(DroidResources.Label_NoInternet, views.Texts[Id.txt_msg]);
            Assert.False(views.Texts.ContainsKey(Id.txt_weather_state));
            Assert.False(WidgetData.isWidgetUpdated);
        }

        [Fact]
        public void HeadRenderersEffectAndHomeCommandsWork()
        {
            // The returned list is also the MessagingCenter subscriber key, which is why the test
            // ends by unsubscribing with that same list.
            List<string> alerts = AlertsShown();
            Boot();
            var master = (MasterPage)Xamarin.Forms.Application.Current.MainPage;
            var home = (HomePageViewModel)App.UnityContainer.Resolve(typeof(HomePageViewModel));

            // The menu's list scrolls itself once a drag passes 5 pixels.
            var list = (CustomListViewRenderer)Platform.GetRenderer(master.FindByName<Xamarin.Forms.ListView>("warningsList"));
            var parent = new TouchParent();
            parent.AddView(list);
            // The drag runs down at y 100, then a move to 104 (4 pixels) leaves Disallowed null, a
            // move to 106 (6 pixels) makes it true, and the up event sets it back to false.
            list.OnInterceptTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Down, 0, 100, 0));
            list.OnInterceptTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Move, 0, 104, 0));
            Assert.Null(parent.Disallowed);
            list.OnInterceptTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Move, 0, 106, 0));
            Assert.True(parent.Disallowed);
            list.OnInterceptTouchEvent(MotionEvent.Obtain(0, 0, MotionEventActions.Up, 0, 106, 0));
            Assert.False(parent.Disallowed);

            // The left icon of the home view model opens the master page's menu.
            home.LeftIconCommand.Execute(null);
            Assert.True(master.IsPresented);

            // The main page's search opens the popup, whose entry has no underline.
            Phone.MainViewModel.SearchHandlerCommand.Execute(null);
            // The wait checks that the popup has a renderer, because the Entry's native view and
            // its background only exist after the popup is rendered.
            Phone.Settle(() => OpenPopups.OfType<SearchLocationPopupPage>().Any(p => Platform.GetRenderer(p) != null));
            Entry entry = Find<Entry>(OpenPopups.OfType<SearchLocationPopupPage>().Single());
            Assert.Null(((ViewGroup)Platform.GetRenderer(entry).View).GetChildAt(0).Background);
            // All popups are closed before the cyclone page opens, so none is left above it.
            Done(PopupNavigation.Instance.PopAllAsync());

            // The cyclone page's web view zooms and fits wide pages.
            ((MasterPageViewModel)master.BindingContext).CycloneCommand.Execute(null);
            // The cyclone page is shown modally over the master page; the wait lasts until its web
            // view has a renderer whose Control settings can be read.
            Phone.Settle(() => master.Navigation.ModalStack.OfType<CycloneWebViewPage>().Any(p => Platform.GetRenderer(p.FindByName<Xamarin.Forms.WebView>("webView")) != null));
            var web = (CustomWebViewRenderer)Platform.GetRenderer(master.Navigation.ModalStack.OfType<CycloneWebViewPage>().Single().FindByName<Xamarin.Forms.WebView>("webView"));
            Assert.True(web.Control.Settings.BuiltInZoomControls && web.Control.Settings.SupportsZoom);
            Assert.False(web.Control.Settings.DisplayZoomControls);
            Assert.True(web.Control.Settings.LoadWithOverviewMode && web.Control.Settings.UseWideViewPort);

            // Offline, search and favourite say so.
            DeviceState.Online = false;
            // Both commands run while offline, and each must add exactly one alert with the
            // connection message, so the test waits for a count of two.
            home.SearchHandlerCommand.Execute(null);
            home.FavouritelocationCommand.Execute(null);
            Phone.Settle(() => alerts.Count == 2);
            Assert.All(alerts, a => Assert.Equal(Mausam.Mobile.Translations.AppResources.Label_CheckConnection, a));
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
        }

        [Fact]
        public void HeadHelpersDoTheirWork()
        {
            Boot();
            DependencyService.Get<IStatusBar>().SetStatusBar(Color.Red);
            Window window = MainActivity.Instance.Window;
            // Given red, the window must still end up with a fully transparent status bar colour
            // that draws system bar backgrounds.
            Assert.Equal(0, window.StatusBarColor.A);
            Assert.True(window.Flags.HasFlag(WindowManagerFlags.DrawsSystemBarBackgrounds));

            var localise = DependencyService.Get<ILocalize>();
            Assert.Equal("hi-IN", localise.GetCurrentCultureInfo("hi-IN").Name);
            // A name that is not a culture gives null and does not throw.
            Assert.Null(localise.GetCurrentCultureInfo("not a culture!"));

            Dialog dialog = new CustomProgressDialog().Show();
            Assert.True(dialog.IsShowing);
            Assert.Equal(Mausam.Mobile.Droid.Resource.Layout.CancelableProgressBarView, dialog.ContentView);
            Assert.Equal(GravityFlags.Center, dialog.Window.Gravity);

            // The email must reach the device as something shown that contains the address,
            // subject and body.
            Done(new EmailTest().SendEmail("Feedback", "Nice app", new List<string> { "a@example.com" }));
            Assert.Contains(DeviceState.Shown, s => s.Contains("a@example.com") && s.Contains("Feedback") && s.Contains("Nice app"));
        }

        [Fact]
        public void WeatherImageFollowsWeatherAndCloudCodes()
        {
            // A null model, a null weather or cloud code, or an AWS flag that is true or null
            // gives 0; with clouds, weather 2 gives n02h at 3, n03h at 4, n04h at 8 and 0 at 9;
            // weather 100 also gives 0.
            Assert.Equal(0, WidgetData.GetWeatherImage(null));
            Assert.Equal(0, Image(weather: null, clouds: 1));
            Assert.Equal(0, Image(weather: 2, clouds: null));
            Assert.Equal(0, Image(weather: 5, clouds: 0, aws: true));
            Assert.Equal(0, Image(weather: 5, clouds: 0, aws: null));
            Assert.Equal(Drawable.n00h, Image(weather: 0, clouds: 0));
            Assert.Equal(Drawable.n02h, Image(weather: 2, clouds: 3));
            Assert.Equal(Drawable.n03h, Image(weather: 2, clouds: 4));
            Assert.Equal(Drawable.n04h, Image(weather: 2, clouds: 8));
            Assert.Equal(0, Image(weather: 2, clouds: 9));
            Assert.Equal(Drawable.n03h, Image(weather: 3, clouds: 4));
            Assert.Equal(Drawable.n27h, Image(weather: 4, clouds: 0));
            Assert.Equal(Drawable.n23h, Image(weather: 45, clouds: 0));
            Assert.Equal(Drawable.n39h, Image(weather: 98, clouds: 0));
            Assert.Equal(Drawable.n22h, Image(weather: 99, clouds: 0));
            Assert.Equal(0, Image(weather: 100, clouds: 0));
        }

        /// <summary>
        /// aws defaults to false, so every case not named above counts as a station without the AWS
        /// flag.
        /// </summary>
        private static int Image(int? weather, int? clouds, bool? aws = false)
        {
            return WidgetData.GetWeatherImage(new CurrentWeatherViewModel { Weather = weather, Nebulosity = clouds, IsAWSStation = aws });
        }

        /// <summary>
        /// This waits through the non-generic overload first, so a faulted task throws there before
        /// Result is read.
        /// </summary>
        private static T Done<T>(Task<T> task)
        {
            Done((Task)task);
            return task.Result;
        }

        private static void Done(Task task)
        {
            // GetResult throws the task's own exception instead of an AggregateException, so a
            // failed task fails the test with its real cause.
            Phone.Settle(() => task.IsCompleted);
            task.GetAwaiter().GetResult();
        }

        private static string WidgetText(int id, int view)
        {
            // A widget with no views yet, or a view with no text set, gives null, so Settle
            // predicates can compare it without throwing.
            RemoteViews views = AppWidgetManager.HomeScreen[id];
            return views != null && views.Texts.TryGetValue(view, out string text) ? text : null;
        }

        private static string Printed(Action action)
        {
            TextWriter console = Console.Out;
            var printed = new StringWriter();
            Console.SetOut(printed);
            try
            {
                action();
            }
            finally
            {
                // The console is restored in finally, so a failing action does not leave later
                // tests writing into this StringWriter.
                Console.SetOut(console);
            }
            return printed.ToString();
        }

        private static T Find<T>(Element element) where T : Element
        {
            // This searches depth first: the element itself if it is a T, otherwise the first
            // match found among its logical children in order, or null when there is none.
            return element as T ?? ((IElementController)element).LogicalChildren.Select(Find<T>).FirstOrDefault(found => found != null);
        }

        /// <summary>
        /// A parent view that records what its child last asked about intercepting touches.
        /// </summary>
        private sealed class TouchParent : ViewGroup
        {
            public TouchParent() : base(Android.App.Application.Context)
            {
            }

            /// <summary>
            /// Null means the child has not asked yet; after a request it holds the last value
            /// asked for.
            /// </summary>
            public bool? Disallowed { get; private set; }

            public override void RequestDisallowInterceptTouchEvent(bool disallowIntercept)
            {
                Disallowed = disallowIntercept;
            }
        }
    }
}
