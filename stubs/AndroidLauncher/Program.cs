// Stand-in for the phone's launcher and home screen: boots the app as a phone does, prints what the
// screen shows, and with an argument does the phone's other parts the head is written for.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Appwidget;
using Android.OS;
using Firebase.Messaging;
using Mausam.Mobile.Droid.WidgetHelper;

namespace AndroidLauncher
{
    public static class Program
    {
        /// <summary>
        /// No argument: boot and print the screen, then the forecast tab. `widget`: place the
        /// home-screen widget and print it. `push [stationId]`: deliver a Firebase token and a push
        /// message, print the notification, tap it and print the screen. `resume`: pause and
        /// resume the app.
        /// </summary>
        public static int Main(string[] args)
        {
            string run = args.FirstOrDefault() ?? "start";
            try
            {
                Run(run, args);
            }
            catch (TimeoutException ex)
            {
                Console.WriteLine(ex.Message);
                return 1;
            }
            return 0;
        }

        private static void Run(string run, string[] args)
        {
            Phone.Boot();
            Console.WriteLine(Phone.Screen());
            switch (run)
            {
                case "start":
                    // The user looks at the forecast tab too.
                    if (Phone.MainViewModel?.StateWeatherDataModel != null)
                    {
                        Looper.MainLooper.Post(() => Phone.MainViewModel.ForecastWeatherClickedCommand.Execute(null));
                        Phone.Settle();
                        Console.WriteLine(Phone.Screen());
                    }
                    break;
                case "widget":
                    int id = AppWidgetManager.PlaceWidget(typeof(Widget_White_Provider));
                    Phone.Settle(() => AppWidgetManager.HomeScreen.ContainsKey(id));
                    Console.WriteLine("== Widget");
                    foreach (string text in AppWidgetManager.HomeScreen[id].Texts.Values)
                    {
                        Console.WriteLine("  " + text);
                    }
                    break;
                case "push":
                    FirebaseMessagingService.DeliverToken("launcher-token");
                    FirebaseMessagingService.DeliverMessage(new Dictionary<string, string>
                    {
                        ["stationId"] = args.ElementAtOrDefault(1) ?? "43003",
                        ["title"] = "Weather warning",
                        ["body"] = "Heavy rain expected",
                        ["colorCode"] = "Orange",
                        ["type"] = "Warning",
                    });
                    Phone.Settle(() => NotificationManager.Posted.Count > 0);
                    int notification = NotificationManager.Posted.Keys.First();
                    NotificationManager.Tap(notification);
                    Phone.Settle();
                    Console.WriteLine(Phone.Screen());
                    break;
                case "resume":
                    Android.App.Application.MoveToBackground();
                    Android.App.Application.MoveToForeground();
                    Phone.Settle();
                    Console.WriteLine(Phone.Screen());
                    break;
            }
        }
    }
}
