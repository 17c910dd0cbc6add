using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Java.Lang.Annotation;
using Mausam.Mobile.GlobalHelpers;
using System;
using System.Diagnostics;
using Android.Appwidget;
using Mausam.Mobile.Droid.Dependencies;
using Mausam.Mobile.Droid.Helpers;
using Mausam.Mobile.Droid.Models;
using Mausam.Mobile.Droid.Renderers;
using Mausam.Mobile.Droid.Services;
using Mausam.Mobile.Droid.Translations;
using IO.Swagger.Model;
using Mausam.Mobile.Models;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mausam.Mobile.Droid.WidgetHelper
{
    [Service]
    public class UpdateService : Service
    {
        [return: GeneratedEnum]
        public override StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            return base.OnStartCommand(intent, flags, startId);
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }
    }

    /// <summary>
    /// Listens for the wake-up broadcast and only logs whether the widget timer exists; it does not
    /// rebuild the widget itself.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { "com.renrotro.WIDGET_WAKEUP" })]
    public class AlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals("com.renrotro.WIDGET_WAKEUP"))
            {
                Log.Debug("com.renrotro.WIDGET", "Wakeup alarm called");
                // A null timer is taken to mean periodic updates are not running.
                if (Widget_White_Provider.widgetTimer == null)
                {
                    Log.Debug("com.renrotro.WIDGET", "Widget updating does not run, enforcing update...");

                    Toast.MakeText(context, "toast from OnReceived in background mode", ToastLength.Long).Show();
                }
                else
                {
                    Log.Debug("com.renrotro.WIDGET", "Widget updating runs, no action needed");
                }
            }

        }

        // Asks the provider to refresh every placed instance by sending it a standard widget
        // update broadcast that carries all current widget ids.
        public static void UpdateAppWidget(Context context)
        {
            Intent updateIntent = new Intent(context, typeof(Widget_White_Provider));
            updateIntent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
            int[] ids = AppWidgetManager.GetInstance(context).GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(Widget_White_Provider))));
            // The extra key must match what AppWidgetProvider reads, so the ids reach OnUpdate.
            updateIntent.PutExtra("appWidgetIds", ids);
            context.SendBroadcast(updateIntent);
        }
    }

    /// <summary>
    /// Static state and helpers shared by every widget entry point: building the view, loading data
    /// and wiring taps.
    /// </summary>
    public class WidgetData
    {
        public static string WarningMessage { get; set; }
        public static Func<string[]> GetWidgetTranslations;
        /// <summary>
        /// Set by SetTextViewText only when fresh data was drawn; callers read it to decide whether
        /// to push the view.
        /// </summary>
        public static bool isWidgetUpdated = false;
        /// <summary>
        /// Set by SetTextViewText when it drew the offline or no-location message; UpdateData
        /// pushes that view too.
        /// </summary>
        public static bool isMessageShown = false;
        
        private static Android.Views.Animations.RotateAnimation rotate;

        /// <summary>
        /// Builds a complete widget view and pushes it to every instance, but only when data
        /// loaded; returns null if anything throws.
        /// </summary>
        public static async System.Threading.Tasks.Task<RemoteViews> BuildRemoteViews(Context context)
        {
            try
            {
                // Reset first so a failed load is never mistaken for a success from an earlier
                // call.
                isWidgetUpdated = false;
                isMessageShown = false;
                RemoteViews widgetView = new RemoteViews(context.PackageName, Resource.Layout.widget_white_layout);
                // The loader is shown only in the local view object; it is replaced by the refresh
                // icon before the view is returned.
                SetLoaderVisible(widgetView);
                RegisterClicks(context, widgetView);
                await SetTextViewText(widgetView,context);
                // The loader is hidden before the push, so the pushed view shows the refresh icon.
                SetLoaderInvisible(widgetView);
                if (isWidgetUpdated)
                {
                    AppWidgetManager.GetInstance(context).UpdateAppWidget(
                   new ComponentName(context, Java.Lang.Class.FromType(typeof(Widget_White_Provider)).Name),
                   widgetView);

                }
                return widgetView;
            }
            catch (Exception ex)
            {
                ex.Write();
                return null;
            }
        }

        public static void SetLoaderVisible(RemoteViews widgetView)
        {
            widgetView.SetViewVisibility(Resource.Id.widget_loader, ViewStates.Visible);
            widgetView.SetViewVisibility(Resource.Id.widget_refresh, ViewStates.Gone);
        }
        public static void SetLoaderInvisible(RemoteViews widgetView)
        {
            widgetView.SetViewVisibility(Resource.Id.widget_loader, ViewStates.Gone);
            widgetView.SetViewVisibility(Resource.Id.widget_refresh, ViewStates.Visible);
        }

        /// <summary>
        /// Fills the widget from the saved location and a live data call; it only sets
        /// isWidgetUpdated when data came back.
        /// </summary>
        public static async System.Threading.Tasks.Task SetTextViewText(RemoteViews widgetView, Context context)
        {
            try
            {
                DBFilePath dBFilePath = new DBFilePath();
                SQLiteConnection _sqldb = new SQLiteConnection(dBFilePath.GetDBFilePath(AndroidConstants.DbName));
                // Reads the single saved location stored under key 0 (null when none is saved).
                var location = _sqldb.Find<LocationsData>(0);
                _sqldb.Close();
                if (location != null)
                {
                    if (location.Language == null)
                        location.Language = AndroidConstants.EnglishLanguageShortCode;
                    AppResources.Culture = new System.Globalization.CultureInfo(location.Language);
                    if (CheckConnection.IsConnected())
                    {
                        WeatherService weatherService = new WeatherService();

                        // Set before the call so models built from the response format dates in
                        // this language.
                        AndroidConstants.SelectedLanguage = location?.Language;
                        var mobileDataResponse = await weatherService.DataCall(location?.Latitude, location?.Longitude, location?.Language);
                        // A null response while online returns with no text changed and
                        // isWidgetUpdated still false, so the widget keeps its old content.
                        if (mobileDataResponse != null)
                        {
                            var stateWeather = mobileDataResponse?.Data?.StateWeatherDataModel?.WeatherState;
                            var degrees = mobileDataResponse?.Data?.StateWeatherDataModel?.WeatherDegress;
                            var updatedTime = mobileDataResponse?.Data?.StateWeatherDataModel?.WidgetDate;

                            // Missing values show as "NA" rather than empty fields.
                            if (string.IsNullOrEmpty(stateWeather))
                                stateWeather = "NA";

                            if (string.IsNullOrEmpty(degrees))
                                degrees = "NA";

                            if (string.IsNullOrEmpty(updatedTime))
                                updatedTime = AppResources.Label_Updated + " NA";
                            else
                                updatedTime = AppResources.Label_Updated + " " + updatedTime;

                            widgetView.SetTextViewText(Resource.Id.txt_weather_state, stateWeather);
                            widgetView.SetTextViewText(Resource.Id.txt_degree, degrees);
                            widgetView.SetTextViewText(Resource.Id.txt_updated_at, updatedTime);
                            int WeatherImage = GetWeatherImage(mobileDataResponse?.Data?.CurrentWeather);
                            widgetView.SetImageViewResource(Resource.Id.image_weather_layer, WeatherImage);
                            widgetView.SetViewVisibility(Resource.Id.widget_weather_view, ViewStates.Visible);
                            // Hides the message panel that the offline or no-location branches may
                            // have shown.
                            widgetView.SetViewVisibility(Resource.Id.widget_msg_view, ViewStates.Gone);
                            isWidgetUpdated = true;
                            return;
                        }
                    }
                    else
                    {
                        // Offline: only the message panel is shown, and because isWidgetUpdated
                        // stays false, only UpdateData pushes this view.
                        widgetView.SetTextViewText(Resource.Id.txt_msg, AppResources.Label_NoInternet);
                        widgetView.SetViewVisibility(Resource.Id.widget_msg_view, ViewStates.Visible);
                        isMessageShown = true;
                        return;
                    }
                }
                else
                {
                    widgetView.SetTextViewText(Resource.Id.txt_msg, AppResources.Label_NoWeather);
                    widgetView.SetViewVisibility(Resource.Id.widget_msg_view, ViewStates.Visible);
                    isMessageShown = true;
                }
            }
            catch (Exception ex)
            {
                ex.Write();

            }
        }

        /// <summary>
        /// Maps the current weather and cloud codes to a drawable; returns 0, meaning no image,
        /// when data is missing, IsAWSStation is not false, or no branch matches.
        /// </summary>
        public static int GetWeatherImage(CurrentWeatherViewModel currentweathermodel)
        {
            var ImageResource = 0;

            if (currentweathermodel != null)
            {
                if (currentweathermodel.Weather != null)
                {
                    if (currentweathermodel.Nebulosity != null)
                    {
                        var n = currentweathermodel.Weather;
                        var t = currentweathermodel.Nebulosity;

                        if (currentweathermodel.IsAWSStation == false)
                        {
                            // Weather codes up to 3 are drawn from the cloud value alone: for
                            // example, Nebulosity 4 gives n03h.
                            if (n <= 3)
                            {
                                if (t == 0)
                                {
                                    ImageResource = Resource.Drawable.n00h;
                                }
                                else if (t == 1)
                                {
                                    ImageResource = Resource.Drawable.n01h;
                                }
                                else if (t == 2 || t == 3)
                                {
                                    ImageResource = Resource.Drawable.n02h;
                                }
                                else if (t == 4)
                                {
                                    ImageResource = Resource.Drawable.n03h;
                                }
                                else if ((t == 5) || (t == 6) || (t == 7) || (t == 8))
                                {
                                    ImageResource = Resource.Drawable.n04h;
                                }

                            }

                            else if (n > 3)
                            {
                                //DUST
                                if (n == 4)
                                {
                                    ImageResource = Resource.Drawable.n27h;
                                }
                                //HAZE 
                                else if (n == 5)
                                {
                                    ImageResource = Resource.Drawable.n05h;
                                }
                                //SMOKE
                                else if (n == 6)
                                {
                                    ImageResource = Resource.Drawable.n06h;
                                }
                                //Hot
                                else if ((n == 7) || (n == 30) || (n == 31) || (n == 32))
                                {
                                    ImageResource = Resource.Drawable.n07h;
                                }

                                //DRIZZLE
                                else if (n == 8)
                                {
                                    ImageResource = Resource.Drawable.n08h;
                                }

                                //RAIN
                                else if (n == 9)
                                {
                                    ImageResource = Resource.Drawable.n09h;
                                }
                                //RAINSHOWER/RAIN - RAINSHOWERY
                                else if (n == 10)
                                {
                                    ImageResource = Resource.Drawable.n10h;
                                }


                                //CLEAR/CLEAR
                                else if (n == 11 || n == 12)
                                {
                                    ImageResource = Resource.Drawable.n11h;
                                }
                                else if (n == 13 || n == 17 || n == 29)
                                {
                                    ImageResource = Resource.Drawable.n12h;
                                }
                                else if (n == 14 || n == 15 || n == 16 || n == 21)
                                {
                                    ImageResource = Resource.Drawable.n13h;
                                }
                                else if (n == 18)//WIND
                                {
                                    ImageResource = Resource.Drawable.n14h;
                                }
                                else if (n == 19) //TORNADO
                                {
                                    ImageResource = Resource.Drawable.n15h;
                                }
                                else if (n == 20 || n == 50 || n == 51 || n == 52 || n == 53 || n == 58 || n == 59)
                                {
                                    ImageResource = Resource.Drawable.n16h;
                                }
                                else if (n == 22 || n == 38)
                                {
                                    ImageResource = Resource.Drawable.n17h;
                                }
                                else if (n == 23 || n == 83 || n == 84)
                                {
                                    ImageResource = Resource.Drawable.n18h;
                                }
                                else if (n == 24 || n == 56 || n == 57)
                                {
                                    ImageResource = Resource.Drawable.n19h;
                                }
                                else if (n == 25)
                                {
                                    ImageResource = Resource.Drawable.n20h;
                                }
                                else if (n == 26)
                                {
                                    ImageResource = Resource.Drawable.n21h;
                                }
                                else if (n == 27 || n == 93 || n == 94 || n == 97 || n == 99)
                                {
                                    ImageResource = Resource.Drawable.n22h;
                                }
                                else if (n == 28 || n == 40 || n == 41 || n == 42 || n == 43 || n == 45 || n == 46 || n == 47 || n == 49)
                                {
                                    ImageResource = Resource.Drawable.n23h;
                                }
                                else if (n == 33 || n == 34 || n == 35)
                                {
                                    ImageResource = Resource.Drawable.n24h;
                                }
                                else if (n == 36 || n == 37 || n == 85 || n == 87 || n == 88 || n == 89 || n == 89 || n == 90)
                                {
                                    ImageResource = Resource.Drawable.n25h;
                                }
                                //FOGGY
                                else if (n == 39 || n == 86)
                                {
                                    ImageResource = Resource.Drawable.n26h;
                                }
                                else if (n == 44 || n == 48)
                                {
                                    ImageResource = Resource.Drawable.n28h;
                                }
                                else if (n == 54)
                                {
                                    ImageResource = Resource.Drawable.n29h;
                                }
                                else if (n == 60 || n == 61 || n == 62 || n == 64)
                                {
                                    ImageResource = Resource.Drawable.n30h;
                                }
                                else if (n == 65 || n == 66 || n == 67 || n == 81)
                                {
                                    ImageResource = Resource.Drawable.n32h;
                                }
                                //HEAVY RAIN
                                else if (n == 68 || n == 69)
                                {
                                    ImageResource = Resource.Drawable.n33h;
                                }
                                //SEVERE THUNDER STORM
                                else if (n == 70 || n == 71 || n == 72 || n == 73 || n == 74 || n == 75)
                                {
                                    ImageResource = Resource.Drawable.n34h;
                                }
                                //FOG/LOW VISIBLITY
                                else if (n == 76 || n == 77 || n == 78 || n == 79)
                                {
                                    ImageResource = Resource.Drawable.n35h;
                                }
                                //PLEASANT
                                else if (n == 80)
                                {
                                    ImageResource = Resource.Drawable.n36h;
                                }
                                //Cool
                                else if (n == 82)
                                {
                                    ImageResource = Resource.Drawable.n37h;
                                }
                                else if (n == 91 || n == 92 || n == 95 || n == 96)
                                {
                                    ImageResource = Resource.Drawable.n38h;
                                }
                                else if (n == 98)
                                {
                                    ImageResource = Resource.Drawable.n39h;
                                }
                            }
                        }
                    }
                }
            }

            return ImageResource;
        }

        /// <summary>
        /// Taps on the whole widget open the app, and the refresh icon reloads the data; both are
        /// sent back as broadcasts to the provider.
        /// </summary>
        public static void RegisterClicks(Context context, RemoteViews widgetView)
        {
            Intent thisWidget = new Intent(context, typeof(Widget_White_Provider));
            thisWidget.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
            widgetView.SetOnClickPendingIntent(Resource.Id.lay_widget_root, GetPendingSelfIntent(context, "WidgetClick"));
            widgetView.SetOnClickPendingIntent(Resource.Id.image_refresh, GetPendingSelfIntent(context, "RefreshLayout"));
        }

        public static PendingIntent GetPendingSelfIntent(Context context, string action)
        {
            Intent intent = new Intent(context, typeof(Widget_White_Provider));
            intent.SetAction(action);
            // Request code 0 is shared, but the two intents differ in their action, so each one
            // keeps its own PendingIntent.
            return PendingIntent.GetBroadcast(context, 0, intent, 0);
        }
    }
}
