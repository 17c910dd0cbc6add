// Stand-in for Android.Appwidget: the home screen's widgets and the provider base class.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Widget;

namespace Android.Appwidget
{
    /// <summary>
    /// Keeps the widgets placed on the home screen and the views last pushed to each.
    /// </summary>
    public class AppWidgetManager
    {
        public const string ActionAppwidgetUpdate = "android.appwidget.action.APPWIDGET_UPDATE";
        public const string ActionAppwidgetDisabled = "android.appwidget.action.APPWIDGET_DISABLED";
        internal const string ExtraAppwidgetIds = "appWidgetIds";

        private static readonly AppWidgetManager s_instance = new AppWidgetManager();
        private static readonly Dictionary<int, Type> s_providers = new Dictionary<int, Type>();
        private static readonly Dictionary<int, RemoteViews> s_homeScreen = new Dictionary<int, RemoteViews>();
        private static int s_lastId;

        private AppWidgetManager()
        {
        }

        /// <summary>
        /// The home screen: each placed widget's id and the views last pushed to it (null before
        /// the first push).
        /// </summary>
        public static IReadOnlyDictionary<int, RemoteViews> HomeScreen
        {
            get { return s_homeScreen; }
        }

        public static AppWidgetManager GetInstance(Context context)
        {
            return s_instance;
        }

        /// <summary>
        /// The user places a widget of the provider on the home screen; the provider gets the
        /// update broadcast for it.
        /// </summary>
        public static int PlaceWidget(Type provider)
        {
            int id = ++s_lastId;
            s_providers[id] = provider;
            s_homeScreen[id] = null;
            var update = new Intent(Application.Context, provider);
            update.SetAction(ActionAppwidgetUpdate);
            update.PutExtra(ExtraAppwidgetIds, new[] { id });
            Application.Context.SendBroadcast(update);
            return id;
        }

        /// <summary>
        /// The user removes the widget; when it was the provider's last, the provider is disabled.
        /// </summary>
        public static void RemoveWidget(int id)
        {
            Type provider = s_providers[id];
            s_providers.Remove(id);
            s_homeScreen.Remove(id);
            if (!s_providers.ContainsValue(provider))
            {
                var disabled = new Intent(Application.Context, provider);
                disabled.SetAction(ActionAppwidgetDisabled);
                Application.Context.SendBroadcast(disabled);
            }
        }

        public int[] GetAppWidgetIds(ComponentName provider)
        {
            return s_providers.Where(p => p.Value.FullName == provider.ClassName).Select(p => p.Key).ToArray();
        }

        /// <summary>
        /// Shows the views on the widget, as they are now (later changes to the object do not show).
        /// </summary>
        public void UpdateAppWidget(int appWidgetId, RemoteViews views)
        {
            if (s_providers.ContainsKey(appWidgetId))
            {
                s_homeScreen[appWidgetId] = views?.Copy();
            }
        }

        public void UpdateAppWidget(ComponentName provider, RemoteViews views)
        {
            foreach (int id in GetAppWidgetIds(provider))
            {
                UpdateAppWidget(id, views);
            }
        }
    }

    /// <summary>
    /// A receiver that turns the widget broadcasts into OnUpdate and OnDisabled.
    /// </summary>
    public class AppWidgetProvider : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            if (intent.Action == AppWidgetManager.ActionAppwidgetUpdate)
            {
                if (intent.GetExtra(AppWidgetManager.ExtraAppwidgetIds) is int[] ids && ids.Length > 0)
                {
                    OnUpdate(context, AppWidgetManager.GetInstance(context), ids);
                }
            }
            else if (intent.Action == AppWidgetManager.ActionAppwidgetDisabled)
            {
                OnDisabled(context);
            }
        }

        public virtual void OnUpdate(Context context, AppWidgetManager appWidgetManager, int[] appWidgetIds)
        {
        }

        public virtual void OnDisabled(Context context)
        {
        }
    }
}
