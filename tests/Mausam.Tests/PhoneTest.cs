using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using AndroidLauncher;
using Microsoft.AspNetCore.Builder;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Mausam.Tests
{
    /// <summary>
    /// Each test gets the server stand-in on a free loopback port, a fresh home folder (the app's
    /// SQLite file lives there) and a phone in the state the test sets; Boot starts the app as the
    /// launcher does.
    /// </summary>
    public abstract partial class PhoneTest : IAsyncLifetime
    {
        protected const string Delhi = "28.6,77.2";
        protected const string Mumbai = "19.1,72.9";

        /// <summary>
        /// The server's address, on a loopback port free when the tests start; the app reads it
        /// from MAUSAM_API_URL.
        /// </summary>
        private static readonly string s_serverUrl = ServerUrl();

        /// <summary>
        /// The app's static fields as a new process has them, taken before the first start.
        /// </summary>
        private static readonly Dictionary<FieldInfo, object> s_initialState = typeof(Mausam.Mobile.App).Assembly.GetTypes()
            .Concat(typeof(Mausam.Mobile.Droid.MainActivity).Assembly.GetTypes())
            .Where(type => !type.ContainsGenericParameters)
            .SelectMany(type => type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(field => !field.IsLiteral && !field.IsInitOnly)
            .ToDictionary(field => field, field => field.GetValue(null));

        /// <summary>
        /// The test run's folder of home folders, removed when the run ends (an image the app
        /// still caches after its test can write into a home folder already removed).
        /// </summary>
        private static readonly string s_homes = HomesFolder();

        private readonly string _home = Path.Combine(s_homes, Guid.NewGuid().ToString("N"));

        protected WebApplication Server { get; private set; }

        public async Task InitializeAsync()
        {
            Directory.CreateDirectory(_home);
            Environment.SetEnvironmentVariable("HOME", _home);
            Server = await MausamServer.Program.StartAsync(s_serverUrl);
            DeviceState.Location = ParseLocation(Mumbai);
            DeviceState.LocationEnabled = true;
            DeviceState.Online = true;
            DeviceState.PermissionsDenied = false;
            DeviceState.AndroidId = "test-device";
            DeviceState.Shown.Clear();
            Android.Gms.Location.LocationServices.AcceptSettingsDialog = true;
            Xamarin.Forms.Platform.Android.Platform.AlertAnswer = alert => true;
            EndApp();
        }

        /// <summary>
        /// The phone ends the app's process: its activities and popups go, and the app's own static
        /// state and its dependency services' shared instances start over as in a new process.
        /// </summary>
        protected static void EndApp()
        {
            foreach (Android.App.Activity activity in Android.App.Application.Activities.ToList())
            {
                activity.Finish();
            }
            var popups = Rg.Plugins.Popup.Services.PopupNavigation.Instance;
            popups.PopAllAsync().Wait();
            foreach (KeyValuePair<FieldInfo, object> field in s_initialState)
            {
                field.Key.SetValue(null, field.Value);
            }
            var dependencies = (System.Collections.IDictionary)typeof(DependencyService)
                .GetField("DependencyImplementations", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            foreach (object dependency in dependencies.Values)
            {
                // A type without implementation is kept as null.
                dependency?.GetType().GetProperty("GlobalInstance", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(dependency, null);
            }
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }

        public async Task DisposeAsync()
        {
            await Server.DisposeAsync();
            Directory.Delete(_home, true);
        }

        private static string HomesFolder()
        {
            string homes = Path.Combine(Path.GetTempPath(), "mausam-tests-" + Environment.ProcessId);
            AppDomain.CurrentDomain.ProcessExit += (sender, e) =>
            {
                if (Directory.Exists(homes))
                {
                    Directory.Delete(homes, true);
                }
            };
            return homes;
        }

        private static string ServerUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Environment.SetEnvironmentVariable("MAUSAM_API_URL", url);
            return url;
        }

        protected static Location ParseLocation(string latLon)
        {
            string[] parts = latLon.Split(',');
            return new Location(double.Parse(parts[0]), double.Parse(parts[1]));
        }

        protected static void Boot()
        {
            Phone.Boot();
        }

        /// <summary>The popups on screen, the top one last.</summary>
        protected static IReadOnlyList<Page> OpenPopups
        {
            get { return PopupNavigation.Instance.PopupStack; }
        }

        /// <summary>The menu (the master page's Master).</summary>
        protected static Page MenuPage
        {
            get { return ((MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).Master; }
        }

        /// <summary>The page the detail's navigation page shows.</summary>
        protected static Page MainScreen
        {
            get { return ((NavigationPage)((MasterDetailPage)Xamarin.Forms.Application.Current.MainPage).Detail).CurrentPage; }
        }

        /// <summary>The elements under root the user can see (hidden branches left out).</summary>
        protected static IEnumerable<Element> ShownElements(Element root)
        {
            if (root is VisualElement visual && !visual.IsVisible)
            {
                yield break;
            }
            yield return root;
            foreach (Element child in Xamarin.Forms.Platform.Android.Platform.Children(root))
            {
                foreach (Element shown in ShownElements(child))
                {
                    yield return shown;
                }
            }
        }

        /// <summary>The texts of the labels and buttons the user can see under root.</summary>
        protected static List<string> ShownTexts(Element root)
        {
            return ShownElements(root)
                .Select(e => e is Label label ? label.FormattedText?.ToString() ?? label.Text : (e as Button)?.Text)
                .Where(text => text != null)
                .ToList();
        }

        /// <summary>The user taps the first shown element matching.</summary>
        protected static void TapShown(Element root, Func<Element, bool> match)
        {
            Tap(ShownElements(root).First(match));
        }

        /// <summary>
        /// The user taps the element: a button or image button is clicked, anything else taps the
        /// nearest tap recognizer on it or its parents.
        /// </summary>
        protected static void Tap(Element target)
        {
            OnMainLoop(() =>
            {
                if (target is IButtonController button)
                {
                    button.SendClicked();
                    return;
                }
                View tapped = AncestorsAndSelf(target).OfType<View>().First(v => v.GestureRecognizers.OfType<TapGestureRecognizer>().Any());
                tapped.GestureRecognizers.OfType<TapGestureRecognizer>().First().SendTapped(tapped);
            });
        }

        /// <summary>Runs the action on the app's main loop, as the phone's input does, and waits for it.</summary>
        protected static void OnMainLoop(Action action)
        {
            bool done = false;
            Android.OS.Looper.MainLooper.Post(() =>
            {
                action();
                done = true;
            });
            Android.OS.Looper.MainLooper.RunUntil(() => done, Phone.Timeout);
        }

        protected static void TapShownText(Element root, string text)
        {
            TapShown(root, e => e is Label label && label.Text == text || e is Button button && button.Text == text);
        }

        /// <summary>
        /// The messages of the alerts the app shows from now on; the user answers those with a
        /// choice with answer.
        /// </summary>
        protected static List<string> AlertsShown(bool answer = true)
        {
            var alerts = new List<string>();
            Xamarin.Forms.Platform.Android.Platform.AlertAnswer = alert => answer;
            MessagingCenter.Subscribe<Page, AlertArguments>(alerts, Page.AlertSignalName, (page, alert) =>
            {
                lock (alerts)
                {
                    alerts.Add(alert.Message);
                }
            });
            return alerts;
        }

        private static IEnumerable<Element> AncestorsAndSelf(Element element)
        {
            for (; element != null; element = element.Parent)
            {
                yield return element;
            }
        }
    }
}
