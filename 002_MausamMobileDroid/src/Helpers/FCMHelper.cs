/*
 * Receives Firebase Cloud Messaging events and turns data messages into local notifications.
 * FirebaseNotificationService registers each new push token with the server together with the
 * device's Android ID. For each incoming message, it copies the known data keys into a
 * NotificationMessage, serializes that into an intent for MainActivity and posts a notification
 * that opens it. The service is nested inside FCMHelper and declares its own channel constant.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Util;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Firebase.Messaging;
using Mausam.Mobile.Droid.Dependencies;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services;
using Newtonsoft.Json;
using Unity;
using Xamarin.Essentials;
using Notification = Android.App.Notification;

namespace Mausam.Mobile.Droid.Helpers
{
    public class FCMHelper
    {
        readonly string CHANNEL_ID = "my_notification_channel";
        readonly int NOTIFICATION_ID = 100;

        /// <summary>
        /// These attributes register the service with Android so that Firebase delivers token and
        /// message events to it.
        /// </summary>
        [Service]
        [IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
        public class FirebaseNotificationService : FirebaseMessagingService
        {
            const string TAG = "FirebaseNotificationService";
            public const string CHANNEL_ID = "MY_CHANNEL_ID";
            Context context;

            // Stores the token globally and makes sure the channel exists. It then sends the
            // device id and token to the server through a MausamServices resolved from a fresh
            // Unity container.
            public override async void OnNewToken(string token)
            {
                base.OnNewToken(token);
                GlobalConstants.FCMToken = token;
                CreateNotificationChannel();
                var mausamService = new UnityContainer().Resolve<MausamServices>();
                string deviceId = new DeviceId().GetDeviceId();
                await mausamService.AddorUpdateToken(deviceId, token);
            }

            public void CreateNotificationChannel()
            {
                // Notification channels exist only from Android 8.0 (API 26); earlier versions
                // need none.
                if (Build.VERSION.SdkInt < BuildVersionCodes.O)
                {
                    return;
                }
                var channel = new NotificationChannel(CHANNEL_ID, "FCM Notifications", NotificationImportance.Default)
                {
                    Description = "Firebase Cloud Messages appear in this channel"
                };
                var notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                notificationManager.CreateNotificationChannel(channel);
            }

            public override void OnMessageReceived(RemoteMessage message)
            {
                Log.Debug(TAG, "From: " + message.From);
                base.OnMessageReceived(message);
                try
                {
                    NotificationManager notificationManager = (NotificationManager)GetSystemService(Context.NotificationService);
                    Notification notification = null;

                    NotificationMessage notificationMessage = new NotificationMessage();

                    // Each key is optional, and a missing one leaves its property at the default.
                    // For example, a message with only title and body has no StationId or Type.
                    if (message.Data.TryGetValue("stationId", out var stationId))
                    {
                        notificationMessage.StationId = stationId;
                    }
                    if (message.Data.TryGetValue("title", out var title))
                    {
                        notificationMessage.Title = title;
                    }

                    if (message.Data.TryGetValue("body", out var body))
                    {
                        notificationMessage.Message = body;
                    }

                    if (message.Data.TryGetValue("colorCode", out var colorCode))
                    {
                        notificationMessage.ColorCode = colorCode;
                    }

                    if (message.Data.TryGetValue("type", out var type))
                    {
                        notificationMessage.Type = type;
                    }

                    var intent = new Intent(this, typeof(MainActivity));
                    Android.App.TaskStackBuilder.Create(this).AddNextIntentWithParentStack(intent);
                    // ClearTop with SingleTop brings an existing MainActivity forward instead of
                    // stacking a new one, so that activity receives the intent as a new intent.
                    intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
                    intent.SetAction(Intent.ActionMain);
                    intent.AddCategory(Intent.CategoryLauncher);
                    // The flag marks the launch as coming from a notification, and data carries
                    // the whole message as JSON.
                    intent.PutExtra(GlobalConstants.Notification, true);
                    intent.PutExtra("data", JsonConvert.SerializeObject(notificationMessage));
                    // OneShot lets this pending intent be used only once. A request code of its own
                    // keeps Android from handing back an earlier message's pending intent, whose
                    // intent differs only in its extras.
                    var pendingIntent = PendingIntent.GetActivity(this, new Random().Next(), intent, PendingIntentFlags.OneShot);
                    // The expanded style shows the full body on Android 8.0 and later; older
                    // versions use plain content text instead.
                    var bigTextStyle = new Notification.BigTextStyle();
                    bigTextStyle.BigText(notificationMessage.Message);
                    if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                    {
                        // Creating a channel that already exists has no effect, so repeating this
                        // for every message does no harm.
                        NotificationChannel notificationChannel = new NotificationChannel("general_id", "General", NotificationImportance.Default);
                        notificationManager.CreateNotificationChannel(notificationChannel);
                        // SetChannelId replaces the channel given to the builder, so the
                        // notification is posted to general_id.
                        notification = new Notification.Builder(this, CHANNEL_ID)
                             .SetContentTitle(notificationMessage.Title)
                            .SetSmallIcon(Resource.Drawable.icon)
                            .SetContentIntent(pendingIntent)
                            .SetChannelId("general_id")
                            .SetStyle(bigTextStyle)
                            .SetAutoCancel(true)
                            .Build();
                    }
                    else
                    {
                        // Falls back to the service itself when context is null.
                        notification = new NotificationCompat.Builder(context ?? this, CHANNEL_ID)
                             .SetContentTitle(notificationMessage.Title)
                            .SetContentText(notificationMessage.Message)
                            .SetSmallIcon(Resource.Drawable.icon)
                            .SetContentIntent(pendingIntent)
                            .SetAutoCancel(true)
                            .Build();
                    }
                    // A random id keeps each notification separate, because reusing an id would
                    // replace the earlier notification.
                    notificationManager.Notify(new Random().Next(), notification);

                }
                catch (Exception Ex)
                {
                    // Errors are logged, and the message is then dropped without a notification.
                    ErrorHelper.Write(Ex);
                }
            }
        }
    }
}
