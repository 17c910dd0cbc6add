// Stand-in for Android.App.PendingIntent and TaskStackBuilder: intents handed to the phone to send
// later on the app's behalf.
using System;
using Android.Content;

namespace Android.App
{
    public sealed class PendingIntent
    {
        private readonly Intent _intent;
        private readonly bool _activity;
        private readonly bool _oneShot;
        private bool _sent;

        private PendingIntent(Intent intent, bool activity, PendingIntentFlags flags)
        {
            _intent = intent;
            _activity = activity;
            _oneShot = (flags & PendingIntentFlags.OneShot) != 0;
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent, true, flags);
        }

        public static PendingIntent GetBroadcast(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            return new PendingIntent(intent, false, flags);
        }

        /// <summary>
        /// Starts the activity or sends the broadcast; a one-shot intent goes once only.
        /// </summary>
        public void Send()
        {
            if (_oneShot && _sent)
            {
                throw new InvalidOperationException("The one-shot PendingIntent was already sent.");
            }
            _sent = true;
            if (_activity)
            {
                Application.PostStart(_intent);
            }
            else
            {
                Application.PostBroadcast(_intent);
            }
        }
    }

    [Flags]
    public enum PendingIntentFlags
    {
        OneShot = 0x40000000
    }

    /// <summary>
    /// Builds the back stack for an activity started from a notification.
    /// </summary>
    public sealed class TaskStackBuilder
    {
        private TaskStackBuilder()
        {
        }

        public static TaskStackBuilder Create(Context context)
        {
            return new TaskStackBuilder();
        }

        public TaskStackBuilder AddNextIntentWithParentStack(Intent nextIntent)
        {
            return this;
        }
    }
}
