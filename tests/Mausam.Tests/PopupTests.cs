/*
 * Drives the app's popups and its permission helper through the phone harness. Each test sets the
 * server's data or the device state, boots the app, and waits with Phone.Settle for a popup type
 * to appear or go. It then reads the shown texts and taps elements by their text. Tests that boot
 * twice call EndApp between boots so the app's statics and popups start over. The server's data,
 * changed through SetServerVersion, lives for the whole test and so carries over to the second
 * boot.
 */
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
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Mausam.Tests
{
    public class PopupTests : PhoneTest
    {
        /// <summary>
        /// A location with no warning in force, as the first test shows, so the version popup comes
        /// up without a warning popup before it.
        /// </summary>
        private const string Chennai = "13.0,80.2";

        [Fact]
        public void WarningPopupShowsAtStartAndOkChecksTheVersion()
        {
            // A server release version of "2" with no forced update makes the app show its version
            // popup, which the Settle below waits for.
            SetServerVersion("2", false);
            DeviceState.Location = ParseLocation(Chennai);
            Boot();
            // No warning in force: the version check runs at once.
            Phone.Settle(() => OpenPopups.OfType<AppVersionPopUpPage>().Any());
            Assert.Empty(OpenPopups.OfType<DailyWeatherPopupPage>());

            // EndApp resets the app's statics and popups so this Boot runs the start-up path
            // afresh, while the server keeps version "2".
            EndApp();
            DeviceState.Location = ParseLocation(Delhi);
            Boot();
            Phone.Settle(() => OpenPopups.OfType<DailyWeatherPopupPage>().Any());
            // Single also proves that the version popup has not opened beside the warning popup;
            // it appears only after OK is tapped.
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
            // Opens the radar section on the main screen, then the card labelled VVP.
            TapShownText(MainScreen, "Radar");
            TapShownText(MainScreen, "VVP");
            Phone.Settle(() => OpenPopups.OfType<RadarDeatilsPopupPage>().Any());
            Page popup = OpenPopups.Single();
            Assert.Contains("VVP", ShownTexts(popup));
            // The popup holds exactly one image, and it must be a URI source; its path ends with
            // the radar image for this location's VVP card.
            var image = (UriImageSource)ShownElements(popup).OfType<Image>().Single().Source;
            Assert.EndsWith("/images/radar/karaikal-vvp.png", image.Uri.ToString());
            TapShownText(popup, "OK");
            // OK closes the details popup and leaves no popup open.
            Phone.Settle(() => !OpenPopups.Any());
        }

        [Fact]
        public void MenuWarningsTabListsTheDistrictWarnings()
        {
            Boot();
            // Raigad's warning text is absent before the Warnings tab is picked, so finding it
            // afterwards shows that the tab switch revealed the district list.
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
            // DeviceState.Shown records what the phone displayed, here the launcher opening the
            // store address.
            Assert.Contains("Launcher: opens " + GlobalConstants.GooglePlayStoreUrl, DeviceState.Shown);
            TapShownText(popup, "Continue");
            // Continue, offered only for a non-forced update, dismisses the popup.
            Phone.Settle(() => !OpenPopups.Any());

            // A forced update has Exit instead, which only tells the user to update.
            SetServerVersion("2", true);
            // Subscribed before the next boot so that the alert raised by Exit is caught; the
            // answer defaults to true.
            List<string> alerts = AlertsShown();
            EndApp();
            Boot();
            Phone.Settle(() => OpenPopups.OfType<AppVersionPopUpPage>().Any());
            TapShownText(OpenPopups.Single(), "Exit");
            Phone.Settle(() => alerts.Count > 0);
            Assert.Equal("Please update the app to continue.", alerts.Single());
            // The popup is still open after Exit, since a forced update gives no way past it.
            Assert.Single(OpenPopups.OfType<AppVersionPopUpPage>());
        }

        [Fact]
        public async Task GetPermissionsPromptsOnlyForWhatIsNotGranted()
        {
            var storage = new List<Permission> { Permission.Storage };
            // With permissions not denied, storage is granted and no prompt is recorded.
            Assert.True(await AppPermissions.GetPermissions(storage));
            Assert.Empty(DeviceState.Shown);

            // Once permissions are denied, the prompt is shown and recorded once with its result,
            // and the call returns false.
            DeviceState.PermissionsDenied = true;
            Assert.False(await AppPermissions.GetPermissions(storage));
            Assert.Equal("Permission prompt: Storage: Denied", DeviceState.Shown.Single());
            // Nothing asked for counts as granted.
            Assert.True(await AppPermissions.GetPermissions(new List<Permission>()));
        }

        /// <summary>
        /// The with expression copies the current AppVersion value with only these two members
        /// changed and stores it back, so the app's next version request reads them.
        /// </summary>
        private void SetServerVersion(string android, bool force)
        {
            var data = Server.Services.GetRequiredService<MausamData>();
            data.AppVersion = data.AppVersion with { AndroidReleaseVersion = android, IsForceUpdate = force };
        }
    }
}
