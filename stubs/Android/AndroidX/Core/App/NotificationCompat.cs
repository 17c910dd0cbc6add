// Stand-in for AndroidX.Core.App.NotificationCompat: the notification builder for older Androids.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public static class NotificationCompat
    {
        public class Builder : Notification.Builder
        {
            public Builder(Context context, string channelId) : base(context, channelId)
            {
            }
        }
    }
}
