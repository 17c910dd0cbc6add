// Stand-in for Plugin.LocalNotification: the phone shows the notification (DeviceState.Shown) and a
// tap on it (Tap) raises NotificationTapped with its ReturningData.
using System.Collections.Generic;
using Xamarin.Essentials;

namespace Plugin.LocalNotification
{
    public static class NotificationCenter
    {
        public static NotificationService Current { get; } = new NotificationService();
    }

    public delegate void NotificationTappedEventHandler(NotificationTappedEventArgs e);

    public class NotificationService
    {
        private readonly List<NotificationRequest> _posted = new List<NotificationRequest>();

        internal NotificationService()
        {
        }

        public event NotificationTappedEventHandler NotificationTapped;

        /// <summary>Posts the notification; one with the same id replaces the earlier one.</summary>
        public void Show(NotificationRequest request)
        {
            lock (_posted)
            {
                _posted.RemoveAll(n => n.NotificationId == request.NotificationId);
                _posted.Add(request);
            }
            DeviceState.Show($"Notification {request.NotificationId}: {request.Title}: {request.Description}");
        }

        /// <summary>The user taps the posted notification with this id; false when there is none.</summary>
        public bool Tap(int notificationId)
        {
            NotificationRequest request;
            lock (_posted)
            {
                request = _posted.Find(n => n.NotificationId == notificationId);
                _posted.Remove(request);
            }
            if (request == null)
            {
                return false;
            }
            NotificationTapped?.Invoke(new NotificationTappedEventArgs { Data = request.ReturningData });
            return true;
        }
    }

    public class NotificationRequest
    {
        public int NotificationId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        /// <summary>Handed back in NotificationTappedEventArgs.Data when the notification is tapped.</summary>
        public string ReturningData { get; set; }
    }

    public class NotificationTappedEventArgs
    {
        public string Data { get; set; }
    }

    public class NotificationReceivedEventArgs
    {
    }
}
