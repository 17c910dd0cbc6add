// Stand-in for Android.App.Service: a component that works without a screen.
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    /// <summary>
    /// Android's Service derives from ContextWrapper, but here it derives from Context directly.
    /// </summary>
    public abstract class Service : Context
    {
        [return: GeneratedEnum]
        public virtual StartCommandResult OnStartCommand(Intent intent, [GeneratedEnum] StartCommandFlags flags, int startId)
        {
            return StartCommandResult.Sticky;
        }

        public abstract IBinder OnBind(Intent intent);
    }

    public enum StartCommandResult
    {
        NotSticky = 2,
        Sticky = 1
    }

    public enum StartCommandFlags
    {
        Redelivery = 1,
        Retry = 2
    }
}
