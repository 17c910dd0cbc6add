// Stand-in for Android.App.Notification, NotificationChannel and NotificationManager: the
// notification shade.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Android.App
{
    /// <summary>
    /// What a posted notification shows and does when tapped.
    /// </summary>
    public class Notification
    {
        public string ChannelId { get; private set; }

        public string Title { get; private set; }

        /// <summary>
        /// The text, or the big text when a BigTextStyle gave one.
        /// </summary>
        public string Text { get; private set; }

        public PendingIntent ContentIntent { get; private set; }

        public bool AutoCancel { get; private set; }

        public class Builder
        {
            private readonly Notification _notification = new Notification();

            public Builder(Context context, string channelId)
            {
                _notification.ChannelId = channelId;
            }

            public Builder SetContentTitle(string title)
            {
                _notification.Title = title;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _notification.Text = text;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _notification.ContentIntent = intent;
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                _notification.ChannelId = channelId;
                return this;
            }

            public Builder SetStyle(Style style)
            {
                _notification.Text = (style as BigTextStyle)?.Text ?? _notification.Text;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _notification.AutoCancel = autoCancel;
                return this;
            }

            public Notification Build()
            {
                return _notification;
            }
        }

        public abstract class Style
        {
        }

        public class BigTextStyle : Style
        {
            internal string Text { get; private set; }

            public BigTextStyle BigText(string text)
            {
                Text = text;
                return this;
            }
        }
    }

    public class NotificationChannel
    {
        public NotificationChannel(string id, string name, NotificationImportance importance)
        {
            Id = id;
        }

        public string Id { get; }

        public string Description { get; set; }
    }

    public enum NotificationImportance
    {
        Default = 3
    }

    /// <summary>
    /// Posts notifications to the phone's shade, which the static members show to a run or a test.
    /// </summary>
    public class NotificationManager
    {
        private static readonly Dictionary<int, Notification> s_posted = new Dictionary<int, Notification>();
        private static readonly HashSet<string> s_channels = new HashSet<string>();

        /// <summary>
        /// The notifications in the shade, by id.
        /// </summary>
        public static IReadOnlyDictionary<int, Notification> Posted
        {
            get { return s_posted; }
        }

        public void CreateNotificationChannel(NotificationChannel channel)
        {
            s_channels.Add(channel.Id);
        }

        /// <summary>
        /// Shows the notification; from Android 8, only on a channel the app created.
        /// </summary>
        public void Notify(int id, Notification notification)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.O && !s_channels.Contains(notification.ChannelId ?? string.Empty))
            {
                Log.Debug("NotificationService", "No Channel found for channel " + notification.ChannelId);
                return;
            }
            s_posted[id] = notification;
            Console.WriteLine($"[Notification] {notification.Title}: {notification.Text}");
        }

        /// <summary>
        /// The user taps the notification: its content intent is sent, and an auto-cancel
        /// notification leaves the shade.
        /// </summary>
        public static void Tap(int id)
        {
            Notification notification = s_posted[id];
            if (notification.AutoCancel)
            {
                s_posted.Remove(id);
            }
            notification.ContentIntent?.Send();
        }
    }
}
