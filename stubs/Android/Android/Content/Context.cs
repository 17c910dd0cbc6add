// Stand-in for Android.Content.Context and its companions: what an app component asks of the phone.
using System;
using Android.App;
using Android.Locations;

namespace Android.Content
{
    /// <summary>
    /// An app component's handle on the phone: starting activities, broadcasting, system services.
    /// </summary>
    public abstract class Context
    {
        public const string LocationService = "location";
        public const string NotificationService = "notification";

        /// <summary>
        /// The app's package, from its manifest.
        /// </summary>
        public string PackageName
        {
            get { return Application.Package; }
        }

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        /// <summary>
        /// Hands the intent to the phone, which starts the activity on the main loop. Outside an
        /// activity, Android wants the NewTask flag.
        /// </summary>
        public void StartActivity(Intent intent)
        {
            if (!(this is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
            {
                throw new InvalidOperationException("Calling StartActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
            }
            Application.PostStart(intent);
        }

        /// <summary>
        /// The receivers of the intent get it on the main loop.
        /// </summary>
        public void SendBroadcast(Intent intent)
        {
            Application.PostBroadcast(intent);
        }

        public object GetSystemService(string name)
        {
            switch (name)
            {
                case LocationService:
                    return new LocationManager();
                case NotificationService:
                    return new NotificationManager();
                default:
                    return null;
            }
        }
    }

    public sealed class ContentResolver
    {
    }

    /// <summary>
    /// A component that receives broadcasts; Android makes a new one for each broadcast.
    /// </summary>
    public abstract class BroadcastReceiver
    {
        public abstract void OnReceive(Context context, Intent intent);
    }

    /// <summary>
    /// Names a component of the app by its class.
    /// </summary>
    public sealed class ComponentName
    {
        public ComponentName(Context context, string className)
        {
            ClassName = className;
        }

        public ComponentName(Context context, Java.Lang.Class cls) : this(context, cls.Name)
        {
        }

        public string ClassName { get; }
    }
}
