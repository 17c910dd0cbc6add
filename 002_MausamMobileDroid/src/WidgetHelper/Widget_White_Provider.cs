/*
 * Receives the widget's system broadcasts and its own tap actions, and turns them into refreshes
 * built by WidgetData.BuildRemoteViews. OnUpdate, a timer tick, the refresh button and UpdateData
 * each build a fresh view. They push it only when WidgetData's static flags show content was
 * loaded, and UpdateData also pushes the offline and no-location messages. A tap on the widget
 * body opens MainActivity when the app is marked as running, and SplashActivity otherwise.
 */
using Android.App;
using Android.Appwidget;
using Android.Content;
using Android.OS;
using Android.Widget;
using Mausam.Mobile.Dependencies;
using Mausam.Mobile.Droid.Dependencies;
using Mausam.Mobile.Droid.Front_Tab;
using Mausam.Mobile.Droid.Helpers;
using Mausam.Mobile.Droid.Translations;
using Mausam.Mobile.GlobalHelpers;
using System;
using System.Threading;

namespace Mausam.Mobile.Droid.WidgetHelper
{
    [BroadcastReceiver]
    [IntentFilter(new[] { AppWidgetManager.ActionAppwidgetUpdate })]
    [IntentFilter(new[] { AppWidgetManager.ActionAppwidgetDisabled })]
    [MetaData("android.appwidget.provider", Resource = "@xml/appwidgetprovider")]
    public class Widget_White_Provider : AppWidgetProvider, IUpdateWidget
    {

        // Starts as the application context and is replaced by each OnUpdate's context. UpdateData
        // builds with whichever context was stored last.
        internal static Context _context = Android.App.Application.Context;

        // Checked for null by OnDisabled and AlarmReceiver. OnDisabled only sets Enabled to false
        // and keeps the instance.
        public static System.Timers.Timer widgetTimer = null;

        // Declared async void, so every failure must be caught here. Only the first id is pushed,
        // but BuildRemoteViews has already pushed the same view to every instance when data
        // loaded.
        public override async void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
            _context = context;

            try
            {
                RemoteViews widgetView = await WidgetData.BuildRemoteViews(_context);
                if (WidgetData.isWidgetUpdated)
                {
                    appWidgetManager.UpdateAppWidget(appWidgetIds[0], widgetView);
                }
            }
            catch (Exception ex)
            {
                ex.Write();
            }
        }

        // The platform calls this when the last instance of the widget is removed, and it only
        // stops the timer.
        public override void OnDisabled(Context context)
        {
            Android.Util.Log.Debug(WidgetConsts.DebugTag, "Disabling the widget");
            if (widgetTimer != null)
            {
                Android.Util.Log.Debug(WidgetConsts.DebugTag, "Stopping timer");
                widgetTimer.Enabled = false;
            }
            else Android.Util.Log.Debug(WidgetConsts.DebugTag, "Timer is null");

            base.OnDisabled(context);
        }

        private void OnTimedEvent(Object sender, System.Timers.ElapsedEventArgs e)
        {
            Android.Util.Log.Debug(WidgetConsts.DebugTag, "Updating status...");

            // Elapsed fires on a thread-pool thread, so the build and the push are posted to the
            // main looper.
            new Handler(Looper.MainLooper).Post(async () =>
            {
                try
                {
                    // Every tick loads again; only a load that succeeded is pushed, so a failed one
                    // keeps the widget as it was until a later tick succeeds.
                    RemoteViews widgetView = await WidgetData.BuildRemoteViews(Android.App.Application.Context);
                    if (WidgetData.isWidgetUpdated)
                    {
                        ComponentName thisWidget = new ComponentName(Android.App.Application.Context, Java.Lang.Class.FromType(typeof(Widget_White_Provider)).Name);
                        AppWidgetManager.GetInstance(Android.App.Application.Context).UpdateAppWidget(thisWidget, widgetView);
                    }
                }

                catch (Exception ex)
                {
                    ex.Write();
                }
            });
        }

        // These two action strings must equal the ones RegisterClicks puts on the widget's
        // buttons.
        private static string UpdateClick = GlobalConstants.RefreshLayout;
        private static string widgetClick = "WidgetClick";
        public override async void OnReceive(Context context, Intent intent)
        {
            // Runs first so the standard update and disabled broadcasts still reach OnUpdate and
            // OnDisabled. The custom actions are handled after it.
            base.OnReceive(context, intent);

            try
            {


                if (UpdateClick.Equals(intent.Action))
                {
                    // Offline, no build is started and only a toast appears, so the widget keeps
                    // its current content.
                    if (CheckConnection.IsConnected())
                    {
                        ComponentName thisWidget = new ComponentName(context, Java.Lang.Class.FromType(typeof(Widget_White_Provider)).Name);
                        AppWidgetManager manager = AppWidgetManager.GetInstance(context);
                        RemoteViews widgetView = await WidgetData.BuildRemoteViews(context);
                        if (WidgetData.isWidgetUpdated)
                        {
                            manager.UpdateAppWidget(thisWidget, widgetView);
                        }
                    }
                    else
                    {
                        Android.Widget.Toast.MakeText(context, AppResources.Label_NoInternet, Android.Widget.ToastLength.Long).Show();
                    }
                }
                else if (widgetClick.Equals(intent.Action))
                {
                    if (GlobalConstants.IsAppRunning)
                    {
                        Intent activityIntent = new Intent(context, typeof(MainActivity));
                        // NewTask is needed because the activity is started from a receiver
                        // context rather than an activity. The return stops the splash screen from
                        // opening as well.
                        activityIntent.SetFlags(ActivityFlags.NewTask);
                        context.StartActivity(activityIntent);
                        return;

                    }
                    Intent splashIntent = new Intent(context, typeof(SplashActivity));
                    splashIntent.SetFlags(ActivityFlags.NewTask);
                    context.StartActivity(splashIntent);
                }
            }
            catch (Exception ex)
            {
                ex.Write();
            }
        }

        // Pushes a build whose data loaded and, unlike the other paths, the offline and
        // no-location messages; a failed or null build leaves the current widget content.
        public async System.Threading.Tasks.Task UpdateData(string token = null)
        {
            ComponentName thisWidget = new ComponentName(_context, Java.Lang.Class.FromType(typeof(Widget_White_Provider)).Name);

            AppWidgetManager manager = AppWidgetManager.GetInstance(_context);
            RemoteViews widgetView = await WidgetData.BuildRemoteViews(_context);
            if (widgetView != null && (WidgetData.isWidgetUpdated || WidgetData.isMessageShown))
            {
                manager.UpdateAppWidget(thisWidget, widgetView);
            }
        }
    }
}
