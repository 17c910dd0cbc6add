// Stand-in for Firebase.Messaging: the service Firebase hands tokens and push messages to.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Firebase.Messaging
{
    public class FirebaseMessagingService : Service
    {
        private const string MessagingEvent = "com.google.firebase.MESSAGING_EVENT";

        public virtual void OnNewToken(string token)
        {
        }

        public virtual void OnMessageReceived(RemoteMessage message)
        {
        }

        public override IBinder OnBind(Intent intent)
        {
            return null;
        }

        /// <summary>
        /// Firebase issues the app a token: the app's messaging service gets OnNewToken on the main loop.
        /// </summary>
        public static void DeliverToken(string token)
        {
            Deliver(service => service.OnNewToken(token));
        }

        /// <summary>
        /// A push message arrives: the app's messaging service gets OnMessageReceived on the main loop.
        /// </summary>
        public static void DeliverMessage(IDictionary<string, string> data, string from = "Firebase")
        {
            Deliver(service => service.OnMessageReceived(new RemoteMessage(from, data)));
        }

        private static void Deliver(Action<FirebaseMessagingService> call)
        {
            Looper.MainLooper.Post(() =>
            {
                foreach (Type service in Android.App.Application.AppTypes().Where(t => typeof(FirebaseMessagingService).IsAssignableFrom(t) && Android.App.Application.Handles(t, MessagingEvent)).ToList())
                {
                    call((FirebaseMessagingService)Activator.CreateInstance(service));
                }
            });
        }
    }

    public class RemoteMessage
    {
        internal RemoteMessage(string from, IDictionary<string, string> data)
        {
            From = from;
            Data = data;
        }

        public string From { get; }

        public IDictionary<string, string> Data { get; }
    }
}
