// Stand-in for Android.App.Application and the phone's activity manager: the app's process, its
// task of activities, and where intents go.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Content.PM;
using Android.Media;
using Android.OS;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace Android.App
{
    public class Application : Context
    {
        private static readonly List<Activity> s_activities = new List<Activity>();
        private static readonly List<Intent> s_externalIntents = new List<Intent>();
        private static string s_package;

        /// <summary>
        /// The application context.
        /// </summary>
        public static Context Context { get; } = new Application();

        /// <summary>
        /// The app's task, the activity on screen last.
        /// </summary>
        public static IReadOnlyList<Activity> Activities
        {
            get { return s_activities; }
        }

        /// <summary>
        /// Intents that other apps of the phone handled (the image viewer, the browser, the store).
        /// </summary>
        public static IReadOnlyList<Intent> ExternalIntents
        {
            get { return s_externalIntents; }
        }

        internal static string Package
        {
            get
            {
                if (s_package == null)
                {
                    string manifest = File.Exists(DeviceState.ManifestPath) ? File.ReadAllText(DeviceState.ManifestPath) : string.Empty;
                    Match match = Regex.Match(manifest, "package=\"([^\"]+)\"");
                    s_package = match.Success ? match.Groups[1].Value : Assembly.GetEntryAssembly()?.GetName().Name;
                }
                return s_package;
            }
        }

        private static Activity Top
        {
            get { return s_activities.LastOrDefault(); }
        }

        /// <summary>
        /// The user taps the app's icon: its MainLauncher activity starts (on the main loop).
        /// </summary>
        public static void Launch(Assembly app)
        {
            Type launcher = app.GetTypes().First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            var intent = new Intent(Context, launcher);
            intent.SetAction(Intent.ActionMain);
            intent.AddCategory(Intent.CategoryLauncher);
            intent.AddFlags(ActivityFlags.NewTask);
            Context.StartActivity(intent);
        }

        /// <summary>
        /// The user leaves the app (home button): the activity on screen pauses.
        /// </summary>
        public static void MoveToBackground()
        {
            Looper.MainLooper.Post(() => Top?.OnPause());
        }

        /// <summary>
        /// The user comes back to the app: the activity on screen resumes.
        /// </summary>
        public static void MoveToForeground()
        {
            Looper.MainLooper.Post(() => Top?.OnResume());
        }

        internal static void PostStart(Intent intent)
        {
            Looper.MainLooper.Post(() => Start(intent));
        }

        internal static void PostBroadcast(Intent intent)
        {
            Looper.MainLooper.Post(() =>
            {
                if (intent.Action == Intent.ActionMediaScannerScanFile)
                {
                    MediaScanner.Scan(intent.Data);
                }
                IEnumerable<Type> receivers = intent.Target != null
                    ? new[] { intent.Target }
                    : AppTypes().Where(t => typeof(BroadcastReceiver).IsAssignableFrom(t) && Handles(t, intent.Action));
                foreach (Type receiver in receivers.ToList())
                {
                    ((BroadcastReceiver)Activator.CreateInstance(receiver)).OnReceive(Context, intent);
                }
            });
        }

        /// <summary>
        /// The components the app's manifest declares: the types of every loaded assembly built
        /// against this stand-in.
        /// </summary>
        internal static IEnumerable<Type> AppTypes()
        {
            string me = typeof(Application).Assembly.GetName().Name;
            return AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => !a.IsDynamic && a.GetReferencedAssemblies().Any(r => r.Name == me))
                .SelectMany(a => a.GetTypes());
        }

        /// <summary>
        /// True when the component's intent filters name the action.
        /// </summary>
        internal static bool Handles(Type component, string action)
        {
            return component.GetCustomAttributes<IntentFilterAttribute>().Any(f => f.Actions.Contains(action));
        }

        internal static void Remove(Activity activity)
        {
            s_activities.Remove(activity);
            if (CrossCurrentActivity.Current.Activity == activity)
            {
                CrossCurrentActivity.Current.Activity = Top;
            }
        }

        private static void Start(Intent intent)
        {
            if (intent.Target == null)
            {
                s_externalIntents.Add(intent);
                Console.WriteLine($"[Phone] {intent.Action} {intent.Data} {intent.Type}".TrimEnd());
                return;
            }
            Activity existing = s_activities.LastOrDefault(a => a.GetType() == intent.Target);
            if (existing != null && (intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                while (Top != existing)
                {
                    Top.Finish();
                }
            }
            bool singleTop = (intent.Flags & ActivityFlags.SingleTop) != 0
                || intent.Target.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == LaunchMode.SingleTop;
            if (singleTop && Top != null && Top.GetType() == intent.Target)
            {
                Top.OnNewIntent(intent);
                return;
            }
            var activity = (Activity)Activator.CreateInstance(intent.Target);
            activity.Intent = intent;
            s_activities.Add(activity);
            CrossCurrentActivity.Current.Activity = activity;
            activity.OnCreate(null);
            if (!activity.IsFinishing)
            {
                activity.OnStart();
                activity.OnResume();
            }
        }
    }
}
