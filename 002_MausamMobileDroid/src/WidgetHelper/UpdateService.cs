/*
 * Builds and refreshes the home-screen weather widget. WidgetData.BuildRemoteViews resets two
 * static flags and shows the loader. It then wires the widget's tap and refresh buttons to
 * broadcasts aimed at Widget_White_Provider, fills the view from the saved location and a live
 * weather call, and swaps back to the refresh icon. Callers read isWidgetUpdated and
 * isMessageShown right after their own await to decide whether to push the returned view, so these
 * flags belong to the most recent build. GetWeatherImage maps the current weather's code and cloud
 * value to a drawable, while AlarmReceiver reacts to a wakeup broadcast by checking the provider's
 * timer.
 */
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
    /// <summary>
    /// A started service that offers no binding. OnStartCommand returns the base result, and OnBind
    /// returns null so no client can bind.
    /// </summary>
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
    /// Registered only for WidgetConsts.ActionWakeup; OnReceive ignores any other action.
    /// </summary>
    [BroadcastReceiver]
    [IntentFilter(new[] { WidgetConsts.ActionWakeup })]
    public class AlarmReceiver : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action.Equals(WidgetConsts.ActionWakeup))
            {
                Log.Debug(WidgetConsts.DebugTag, "Wakeup alarm called");
                // A null widgetTimer is taken to mean periodic updating is not running. That case
                // logs and shows a toast; the non-null case only logs.
                if (Widget_White_Provider.widgetTimer == null)
                {
                    Log.Debug(WidgetConsts.DebugTag, "Widget updating does not run, enforcing update...");

                    Toast.MakeText(context, "toast from OnReceived in background mode", ToastLength.Long).Show();
                }
                else
                {
                    Log.Debug(WidgetConsts.DebugTag, "Widget updating runs, no action needed");
                }
            }

        }

        // Sends the standard widget-update broadcast to the provider with the ids of every placed
        // instance under "appWidgetIds". AppWidgetProvider's base OnReceive turns that broadcast
        // into an OnUpdate call.
        public static void UpdateAppWidget(Context context)
        {
            Intent updateIntent = new Intent(context, typeof(Widget_White_Provider));
            updateIntent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
            int[] ids = AppWidgetManager.GetInstance(context).GetAppWidgetIds(new ComponentName(context, Java.Lang.Class.FromType(typeof(Widget_White_Provider))));
            updateIntent.PutExtra("appWidgetIds", ids);
            context.SendBroadcast(updateIntent);
        }
    }

    /// <summary>
    /// All members are static, so one process-wide state is shared by every caller: OnUpdate, the
    /// timer tick, the refresh click and UpdateData.
    /// </summary>
    public class WidgetData
    {
        public static string WarningMessage { get; set; }
        public static Func<string[]> GetWidgetTranslations;
        /// <summary>
        /// Reset at the start of each BuildRemoteViews and set only after SetTextViewText has
        /// filled weather from a non-null reply. Callers push the view only when it is true.
        /// </summary>
        public static bool isWidgetUpdated = false;
        /// <summary>
        /// Set by SetTextViewText when it drew the offline or no-location message; UpdateData
        /// pushes that view too.
        /// </summary>
        public static bool isMessageShown = false;
        
        private static Android.Views.Animations.RotateAnimation rotate;

        /// <summary>
        /// The steps run in a fixed order. Resetting the flags first stops a previous build's
        /// result from counting for this one. Clicks are registered on every build because each new
        /// RemoteViews carries its own pending intents. The loader is swapped back only after the
        /// awaited load. On any exception it logs and returns null.
        /// </summary>
        public static async System.Threading.Tasks.Task<RemoteViews> BuildRemoteViews(Context context)
        {
            try
            {
                isWidgetUpdated = false;
                isMessageShown = false;
                RemoteViews widgetView = new RemoteViews(context.PackageName, Resource.Layout.widget_white_layout);
                SetLoaderVisible(widgetView);
                RegisterClicks(context, widgetView);
                await SetTextViewText(widgetView,context);
                // The loader is hidden before the push, so the pushed view shows the refresh icon.
                SetLoaderInvisible(widgetView);
                if (isWidgetUpdated)
                {
                    // Updates every placed instance of the provider at once, using the component
                    // name rather than single ids.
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

        /// <summary>
        /// The loader and the refresh icon are always toggled as a pair in both helpers, so exactly
        /// one of them is visible in the view.
        /// </summary>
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
        /// There are three outcomes. With a saved location, a connection and a reply, the weather
        /// panel is filled and isWidgetUpdated is set. Offline, the no-internet message is shown.
        /// With no saved location, the no-weather message is shown. If the reply is null while
        /// online, nothing is written and both flags stay false. Exceptions are logged and
        /// swallowed.
        /// </summary>
        public static async System.Threading.Tasks.Task SetTextViewText(RemoteViews widgetView, Context context)
        {
            try
            {
                // The connection is opened for one lookup and closed before the network await, so
                // no database handle is held during the call.
                SQLiteConnection _sqldb = new SQLiteConnection(new DBFilePath().GetDBFilePath(AndroidConstants.DbName));
                // Reads the single saved location stored under key 0 (null when none is saved).
                var location = _sqldb.Find<LocationsData>(0);
                _sqldb.Close();
                if (location != null)
                {
                    // A location without a language falls back to English. AppResources.Culture is
                    // set before the connectivity check, so the offline message also uses that
                    // language.
                    if (location.Language == null)
                        location.Language = AndroidConstants.EnglishLanguageShortCode;
                    AppResources.Culture = new System.Globalization.CultureInfo(location.Language);
                    if (CheckConnection.IsConnected())
                    {
                        WeatherService weatherService = new WeatherService();

                        // SelectedLanguage is global static state read by date formatting in the
                        // models. It is set before the data call so any formatting that follows
                        // uses this location's language.
                        AndroidConstants.SelectedLanguage = location?.Language;
                        var mobileDataResponse = await weatherService.DataCall(location?.Latitude, location?.Longitude, location?.Language);
                        if (mobileDataResponse != null)
                        {
                            var stateWeather = mobileDataResponse?.Data?.StateWeatherDataModel?.WeatherState;
                            var degrees = mobileDataResponse?.Data?.StateWeatherDataModel?.WeatherDegress;
                            var updatedTime = mobileDataResponse?.Data?.StateWeatherDataModel?.WidgetDate;

                            // Each missing value shows NA rather than blank. The time line becomes
                            // Label_Updated, a space and the time, or Label_Updated followed by "
                            // NA".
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
                            widgetView.SetImageViewResource(Resource.Id.image_weather_layer, GetWeatherImage(mobileDataResponse?.Data?.CurrentWeather));
                            // The weather panel is made visible and the message panel hidden.
                            widgetView.SetViewVisibility(Resource.Id.widget_weather_view, ViewStates.Visible);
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
                    // Reached whenever no location is saved, online or not, because the location
                    // is checked before connectivity.
                    widgetView.SetTextViewText(Resource.Id.txt_msg, AppResources.Label_NoWeather);
                    widgetView.SetViewVisibility(Resource.Id.widget_msg_view, ViewStates.Visible);
                    isMessageShown = true;
                }
            }
            catch (Exception ex)
            {
                // Failures from the database, the culture, the connection check or the data call
                // end here. The flags keep whatever values they held when the failure happened.
                ex.Write();

            }
        }

        /// <summary>
        /// Returns 0 when the model, Weather or Nebulosity is null, when IsAWSStation is anything
        /// other than false, or when no branch matches the code. Otherwise it returns the drawable
        /// id chosen by the branches below.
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
                        var weatherId = currentweathermodel.Weather;
                        var cloudId = currentweathermodel.Nebulosity;

                        // Only when this test passes is a drawable picked. In every other case
                        // ImageResource stays 0.
                        if (currentweathermodel.IsAWSStation == false)
                        {
                            // Weather codes up to 3 are drawn from the cloud value alone: for
                            // example, Nebulosity 4 gives n03h.
                            if (weatherId <= 3)
                            {
                                // The cloud values handled are 0 to 8. Any other value with a code
                                // up to 3 leaves the result at 0.
                                if (cloudId == 0)
                                {
                                    ImageResource = Resource.Drawable.n00h;
                                }
                                else if (cloudId == 1)
                                {
                                    ImageResource = Resource.Drawable.n01h;
                                }
                                else if (cloudId == 2 || cloudId == 3)
                                {
                                    ImageResource = Resource.Drawable.n02h;
                                }
                                else if (cloudId == 4)
                                {
                                    ImageResource = Resource.Drawable.n03h;
                                }
                                else if ((cloudId == 5) || (cloudId == 6) || (cloudId == 7) || (cloudId == 8))
                                {
                                    ImageResource = Resource.Drawable.n04h;
                                }

                            }

                            else if (weatherId > 3)
                            {
                                //DUST
                                if (weatherId == 4)
                                {
                                    ImageResource = Resource.Drawable.n27h;
                                }
                                //HAZE 
                                else if (weatherId == 5)
                                {
                                    ImageResource = Resource.Drawable.n05h;
                                }
                                //SMOKE
                                else if (weatherId == 6)
                                {
                                    ImageResource = Resource.Drawable.n06h;
                                }
                                //Hot
                                else if ((weatherId == 7) || (weatherId == 30) || (weatherId == 31) || (weatherId == 32))
                                {
                                    ImageResource = Resource.Drawable.n07h;
                                }

                                //DRIZZLE
                                else if (weatherId == 8)
                                {
                                    ImageResource = Resource.Drawable.n08h;
                                }

                                //RAIN
                                else if (weatherId == 9)
                                {
                                    ImageResource = Resource.Drawable.n09h;
                                }
                                //RAINSHOWER/RAIN - RAINSHOWERY
                                else if (weatherId == 10)
                                {
                                    ImageResource = Resource.Drawable.n10h;
                                }


                                //CLEAR/CLEAR
                                else if (weatherId == 11 || weatherId == 12)
                                {
                                    ImageResource = Resource.Drawable.n11h;
                                }
                                else if (weatherId == 13 || weatherId == 17 || weatherId == 29)
                                {
                                    ImageResource = Resource.Drawable.n12h;
                                }
                                else if (weatherId == 14 || weatherId == 15 || weatherId == 16 || weatherId == 21)
                                {
                                    ImageResource = Resource.Drawable.n13h;
                                }
                                else if (weatherId == 18)//WIND
                                {
                                    ImageResource = Resource.Drawable.n14h;
                                }
                                else if (weatherId == 19) //TORNADO
                                {
                                    ImageResource = Resource.Drawable.n15h;
                                }
                                else if (weatherId == 20 || weatherId == 50 || weatherId == 51 || weatherId == 52 || weatherId == 53 || weatherId == 58 || weatherId == 59)
                                {
                                    ImageResource = Resource.Drawable.n16h;
                                }
                                else if (weatherId == 22 || weatherId == 38)
                                {
                                    ImageResource = Resource.Drawable.n17h;
                                }
                                else if (weatherId == 23 || weatherId == 83 || weatherId == 84)
                                {
                                    ImageResource = Resource.Drawable.n18h;
                                }
                                else if (weatherId == 24 || weatherId == 56 || weatherId == 57)
                                {
                                    ImageResource = Resource.Drawable.n19h;
                                }
                                else if (weatherId == 25)
                                {
                                    ImageResource = Resource.Drawable.n20h;
                                }
                                else if (weatherId == 26)
                                {
                                    ImageResource = Resource.Drawable.n21h;
                                }
                                else if (weatherId == 27 || weatherId == 93 || weatherId == 94 || weatherId == 97 || weatherId == 99)
                                {
                                    ImageResource = Resource.Drawable.n22h;
                                }
                                else if (weatherId == 28 || weatherId == 40 || weatherId == 41 || weatherId == 42 || weatherId == 43 || weatherId == 45 || weatherId == 46 || weatherId == 47 || weatherId == 49)
                                {
                                    ImageResource = Resource.Drawable.n23h;
                                }
                                else if (weatherId == 33 || weatherId == 34 || weatherId == 35)
                                {
                                    ImageResource = Resource.Drawable.n24h;
                                }
                                else if (weatherId == 36 || weatherId == 37 || weatherId == 85 || weatherId == 87 || weatherId == 88 || weatherId == 89 || weatherId == 90)
                                {
                                    ImageResource = Resource.Drawable.n25h;
                                }
                                //FOGGY
                                else if (weatherId == 39 || weatherId == 86)
                                {
                                    ImageResource = Resource.Drawable.n26h;
                                }
                                else if (weatherId == 44 || weatherId == 48)
                                {
                                    ImageResource = Resource.Drawable.n28h;
                                }
                                else if (weatherId == 54)
                                {
                                    ImageResource = Resource.Drawable.n29h;
                                }
                                else if (weatherId == 60 || weatherId == 61 || weatherId == 62 || weatherId == 64)
                                {
                                    ImageResource = Resource.Drawable.n30h;
                                }
                                else if (weatherId == 65 || weatherId == 66 || weatherId == 67 || weatherId == 81)
                                {
                                    ImageResource = Resource.Drawable.n32h;
                                }
                                //HEAVY RAIN
                                else if (weatherId == 68 || weatherId == 69)
                                {
                                    ImageResource = Resource.Drawable.n33h;
                                }
                                //SEVERE THUNDER STORM
                                else if (weatherId == 70 || weatherId == 71 || weatherId == 72 || weatherId == 73 || weatherId == 74 || weatherId == 75)
                                {
                                    ImageResource = Resource.Drawable.n34h;
                                }
                                //FOG/LOW VISIBLITY
                                else if (weatherId == 76 || weatherId == 77 || weatherId == 78 || weatherId == 79)
                                {
                                    ImageResource = Resource.Drawable.n35h;
                                }
                                //PLEASANT
                                else if (weatherId == 80)
                                {
                                    ImageResource = Resource.Drawable.n36h;
                                }
                                //Cool
                                else if (weatherId == 82)
                                {
                                    ImageResource = Resource.Drawable.n37h;
                                }
                                else if (weatherId == 91 || weatherId == 92 || weatherId == 95 || weatherId == 96)
                                {
                                    ImageResource = Resource.Drawable.n38h;
                                }
                                else if (weatherId == 98)
                                {
                                    ImageResource = Resource.Drawable.n39h;
                                }
                            }
                        }
                    }
                }
            }

            // 0 is the value for "no drawable matched".
            return ImageResource;
        }

        /// <summary>
        /// A tap on the root sends the "WidgetClick" broadcast, which opens the app. A tap on the
        /// refresh image sends GlobalConstants.RefreshLayout, which reloads. Both go to
        /// Widget_White_Provider.OnReceive, whose action strings must match these.
        /// </summary>
        public static void RegisterClicks(Context context, RemoteViews widgetView)
        {
            Intent updateIntent = new Intent(context, typeof(Widget_White_Provider));
            updateIntent.SetAction(AppWidgetManager.ActionAppwidgetUpdate);
            widgetView.SetOnClickPendingIntent(Resource.Id.lay_widget_root, GetPendingSelfIntent(context, "WidgetClick"));
            widgetView.SetOnClickPendingIntent(Resource.Id.image_refresh, GetPendingSelfIntent(context, GlobalConstants.RefreshLayout));
        }

        /// <summary>
        /// Both pending intents use request code 0 and target the same receiver. They stay distinct
        /// only because their actions differ, since intent matching compares the action.
        /// </summary>
        public static PendingIntent GetPendingSelfIntent(Context context, string action)
        {
            Intent intent = new Intent(context, typeof(Widget_White_Provider));
            intent.SetAction(action);
            return PendingIntent.GetBroadcast(context, 0, intent, 0);
        }
    }
}
