using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AndroidLauncher;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Views.Popup;
using Mausam.Mobile.Views.Shared;
using MausamServer;
using Microsoft.Extensions.DependencyInjection;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Services;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace Mausam.Tests
{
    public class PopupTests : PhoneTest
    {
        private const string Chennai = "13.0,80.2";

        [Fact]
        public void WarningPopupShowsAtStartAndOkChecksTheVersion()
        {
            SetServerVersion("2", false);
            DeviceState.Location = ParseLocation(Chennai);
            Boot();
            // No warning in force: the version check runs at once.
            Phone.Settle(() => OpenPopups.OfType<AppVersionPopUpPage>().Any());
            Assert.Empty(OpenPopups.OfType<DailyWeatherPopupPage>());

            EndApp();
            DeviceState.Location = ParseLocation(Delhi);
            Boot();
            Phone.Settle(() => OpenPopups.OfType<DailyWeatherPopupPage>().Any());
            Page popup = OpenPopups.Single();
            Assert.Contains("NEW DELHI", ShownTexts(popup));
            Assert.Contains("Heat wave conditions, Dust storm", ShownTexts(popup));
            TapShownText(popup, "OK");
            Phone.Settle(() => OpenPopups.OfType<AppVersionPopUpPage>().Any());
            Assert.Empty(OpenPopups.OfType<DailyWeatherPopupPage>());
        }

        [Fact]
        public void RadarCardOpensItsDetails()
        {
            DeviceState.Location = ParseLocation(Chennai);
            Boot();
            TapShownText(MainScreen, "Radar");
            TapShownText(MainScreen, "VVP");
            Phone.Settle(() => OpenPopups.OfType<RadarDeatilsPopupPage>().Any());
            Page popup = OpenPopups.Single();
            Assert.Contains("VVP", ShownTexts(popup));
            var image = (UriImageSource)ShownElements(popup).OfType<Image>().Single().Source;
            Assert.EndsWith("/images/radar/karaikal-vvp.png", image.Uri.ToString());
            TapShownText(popup, "OK");
            Phone.Settle(() => !OpenPopups.Any());
        }

        [Fact]
        public void MenuWarningsTabListsTheDistrictWarnings()
        {
            Boot();
            const string raigad = "Extremely heavy rain.Squall, wind speed 50-60 km/h.";
            Assert.DoesNotContain(raigad, ShownTexts(MenuPage));
            TapShownText(MenuPage, "Warnings");
            List<string> texts = ShownTexts(MenuPage);
            Assert.Contains("Mumbai Suburban", texts);
            Assert.Contains("Heavy to very heavy rain.Thunderstorm with lightning.Squall, wind speed 50-60 km/h.", texts);
            Assert.Contains("Heavy rain at isolated places.Thunderstorm with lightning.", texts);
            Assert.Contains(raigad, texts);
        }

        [Fact]
        public void NewerVersionAsksForAnUpdate()
        {
            SetServerVersion("2", false);
            DeviceState.Location = ParseLocation(Chennai);
            Boot();
            Phone.Settle(() => OpenPopups.OfType<AppVersionPopUpPage>().Any());
            Page popup = OpenPopups.Single();
            TapShownText(popup, "Update");
            Assert.Contains("Launcher: opens " + GlobalConstants.GooglePlayStoreUrl, DeviceState.Shown);
            TapShownText(popup, "Continue");
            Phone.Settle(() => !OpenPopups.Any());

            // A forced update has Exit instead, which only tells the user to update.
            SetServerVersion("2", true);
            List<string> alerts = AlertsShown();
            EndApp();
            Boot();
            Phone.Settle(() => OpenPopups.OfType<AppVersionPopUpPage>().Any());
            TapShownText(OpenPopups.Single(), "Exit");
            Phone.Settle(() => alerts.Count > 0);
            Assert.Equal("Please update the app to continue.", alerts.Single());
            Assert.Single(OpenPopups.OfType<AppVersionPopUpPage>());
        }

        [Fact]
        public async Task GetPermissionsPromptsOnlyForWhatIsNotGranted()
        {
            var storage = new List<Permission> { Permission.Storage };
            Assert.True(await AppPermissions.GetPermissions(storage));
            Assert.Empty(DeviceState.Shown);

            DeviceState.PermissionsDenied = true;
            Assert.False(await AppPermissions.GetPermissions(storage));
            Assert.Equal("Permission prompt: Storage: Denied", DeviceState.Shown.Single());
            // Nothing asked for counts as granted.
            Assert.True(await AppPermissions.GetPermissions(new List<Permission>()));
        }

        private void SetServerVersion(string android, bool force)
        {
            var data = Server.Services.GetRequiredService<MausamData>();
            data.AppVersion = data.AppVersion with { AndroidReleaseVersion = android, IsForceUpdate = force };
        }
    }

    public abstract partial class PhoneTest
    {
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

        /// <summary>
        /// The user taps the first shown element matching: a button is clicked, anything else taps
        /// the nearest tap recognizer on it or its parents.
        /// </summary>
        protected static void TapShown(Element root, Func<Element, bool> match)
        {
            Element target = ShownElements(root).First(match);
            OnMainLoop(() =>
            {
                if (target is Button button)
                {
                    ((IButtonController)button).SendClicked();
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
