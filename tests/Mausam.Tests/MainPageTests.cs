/*
 * Exercises the main page: starting with location off and answering the settings prompt, working
 * offline, going back to the nearest station from the menu, tabs with More and Less, refreshing by
 * pull and on resume, and radar choice. Each test sets the simulated device's location, network
 * and settings-dialog answer, calls Boot, and then drives the screen by tapping shown text or bar
 * icons. It waits with Phone.Settle for the expected station or text. Where a test calls EndApp
 * and then Boot, the app restarts within the same test, so server data changed before the restart
 * and a saved favourite carry over into the next run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Android.Gms.Location;
using AndroidLauncher;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.Models;
using Mausam.Mobile.Views.Popup;
using Mausam.Mobile.Views.Shared;
using MausamServer;
using Microsoft.Extensions.DependencyInjection;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Mausam.Tests
{
    /// <summary>
    /// The main page's jobs: location off, offline, the menu's nearest location, tabs, More/Less,
    /// refresh and resume, and the radar and More/Less rules.
    /// </summary>
    public class MainPageTests : PhoneTest
    {
        /// <summary>
        /// Latitude and longitude as text for ParseLocation.
        /// </summary>
        private const string Chennai = "12.9944,80.1806";

        [Fact]
        public void LocationOffAsksToTurnItOnElseShowsTheFirstFavourite()
        {
            // Location off, the settings dialog declined and no fix, so the app shows its location
            // request.
            DeviceState.LocationEnabled = false;
            LocationServices.AcceptSettingsDialog = false;
            DeviceState.Location = null;
            Boot();
            Assert.Contains("Allow location access", Phone.Screen());

            // Turned on while the phone has no fix yet: the loader closes.
            LocationServices.AcceptSettingsDialog = true;
            TapShownText(MainScreen, "Turn on location");
            // Even with no fix, the loader must close once location is on.
            Phone.Settle(() => DeviceState.LocationEnabled && !OpenPopups.OfType<CustomLoaderPopupPage>().Any());
            EndApp();
            // The second run has a Mumbai fix, so turning location on loads Mumbai.
            DeviceState.Location = ParseLocation(Mumbai);
            DeviceState.LocationEnabled = false;
            LocationServices.AcceptSettingsDialog = false;
            Boot();

            LocationServices.AcceptSettingsDialog = true;
            TapShownText(MainScreen, "Turn on location");
            ShowsStation("Mumbai");
            Assert.True(DeviceState.LocationEnabled);

            // Saving Mumbai as a favourite gives the third run something to fall back to.
            TapIcon(Phone.MainViewModel.FavouritelocationCommand);
            Phone.Settle(() => Phone.MainViewModel.FavouriteLocationSucessIconVisiblity);
            EndApp();
            // The third run is in Delhi, but location is off and the dialog is declined, so the
            // app shows the first favourite, Mumbai, with no permission message.
            DeviceState.Location = ParseLocation(Delhi);
            DeviceState.LocationEnabled = false;
            LocationServices.AcceptSettingsDialog = false;
            Boot();
            Assert.Equal("Mumbai", Phone.MainViewModel.TitleLabel);
            Assert.False(Phone.MainViewModel.PermissionMessageVisibility);
        }

        [Fact]
        public void OfflineAlertsInsteadOfSearchAndFavouriteAndTryAgainLoads()
        {
            List<string> alerts = AlertsShown(true);
            DeviceState.Online = false;
            Boot();
            // Starting offline shows the no-network message instead of weather.
            Assert.Contains("No network connection", Phone.Screen());
            TapIcon(Phone.MainViewModel.SearchHandlerCommand);
            Phone.Settle(() => alerts.Count == 1);
            // Offline, search only alerts; no search popup opens.
            Assert.DoesNotContain(OpenPopups, page => page is SearchLocationPopupPage);

            DeviceState.Online = true;
            // With the network back, Try again loads Mumbai and removes the message.
            TapShownText(MainScreen, "Try again");
            ShowsStation("Mumbai");
            Assert.DoesNotContain("No network connection", Phone.Screen());

            DeviceState.Online = false;
            TapIcon(Phone.MainViewModel.FavouritelocationCommand);
            Phone.Settle(() => alerts.Count == 2);
            // Both alerts, from search and from favourite, begin with the connection message.
            Assert.All(alerts, message => Assert.StartsWith("Please check your internet connection", message));
            Assert.False(Phone.MainViewModel.FavouriteLocationSucessIconVisiblity);
        }

        [Fact]
        public void MenuNearestLocationShowsTheNearestStationAgain()
        {
            Boot();
            // This start shows a daily weather popup; it is dismissed first so the search icon can
            // be tapped.
            TapShownText(OpenPopups.OfType<DailyWeatherPopupPage>().Single(), "OK");
            Phone.Settle(() => !OpenPopups.Any());
            TapIcon(Phone.MainViewModel.SearchHandlerCommand);
            ListView stations = null;
            // Waits until the search popup's list has items, keeping the list in stations for the
            // next step.
            Phone.Settle(() => (stations = OpenPopups.OfType<SearchLocationPopupPage>()
                .SelectMany(ShownElements).OfType<ListView>().FirstOrDefault())?.ItemsSource?.Cast<object>().Any() == true);
            // Sets the list's selected item directly to Chennai.
            OnMainLoop(() => stations.SelectedItem = stations.ItemsSource.Cast<LocationModel>().Single(station => station.Station == "Chennai"));
            ShowsStation("Chennai");

            // The menu entry returns to the station near the phone, Mumbai.
            TapShownText(MenuPage, "Nearest location");
            ShowsStation("Mumbai");
            Assert.Contains("29.2°C", Phone.Screen());
        }

        [Fact]
        public void TabsMoreRefreshAndResume()
        {
            Boot();
            Assert.Contains("Rainfall", Phone.Screen());
            TapShownText(MainScreen, "Forecast");
            string screen = Phone.Screen();
            Assert.DoesNotContain("Rainfall", screen);
            Assert.Contains("26°/31°", screen);
            // Lines containing "°/" are forecast days: the Forecast tab shows two of them, and
            // More raises the count to five.
            Assert.Equal(2, screen.Split('\n').Count(line => line.Contains("°/")));
            TapShownText(MainScreen, "More");
            Assert.Equal(5, Phone.Screen().Split('\n').Count(line => line.Contains("°/")));
            Assert.Contains("Less", Phone.Screen());
            TapShownText(MainScreen, "Warnings");
            Assert.Contains("Mumbai Suburban", Phone.Screen());
            TapShownText(MainScreen, "Radar");
            Assert.Contains("PPI (Z)", Phone.Screen());
            TapShownText(MainScreen, "Today");
            Assert.Contains("Rainfall", Phone.Screen());

            // Changes the server observation of station 43003, the station this test's screen
            // shows.
            Observation observation = Server.Services.GetRequiredService<MausamData>().Stations.Single(s => s.Id == 43003).Observation;
            observation.Temp = 30.5;
            // Setting IsRefreshing acts as a pull to refresh.
            OnMainLoop(() => ShownElements(MainScreen).OfType<RefreshView>().Single().IsRefreshing = true);
            Phone.Settle(() => Phone.Screen().Contains("30.5°C"));

            observation.Temp = 31.5;
            Android.App.Application.MoveToBackground();
            Android.App.Application.MoveToForeground();
            // A resume right after the pull does not refresh, so the screen keeps 30.5.
            Phone.Settle();
            Assert.Contains("30.5°C", Phone.Screen());
            // With the background refresh time at zero, the next resume does refresh and shows
            // 31.5.
            GlobalConstants.BackgroundRefreshTime = 0;
            Android.App.Application.MoveToBackground();
            Android.App.Application.MoveToForeground();
            Phone.Settle(() => Phone.Screen().Contains("31.5°C"));
        }

        [Fact]
        public void RadarChoiceAndLessKeepsTheFirstTwo()
        {
            DeviceState.Location = ParseLocation(Delhi);
            Boot();
            TapShownText(MainScreen, "Radar");
            // Delhi shows the single default radar view for Delhi Palam.
            Assert.True(Phone.MainViewModel.DefaultRadarVisibilty);
            Assert.Equal("Delhi Palam", Phone.MainViewModel.RadarInfoModel.RadarStation);
            Assert.DoesNotContain("MAX (Z)", Phone.Screen());

            TapShownText(MainScreen, "Forecast");
            TapShownText(MainScreen, "More");
            TapShownText(MainScreen, "Less");
            string screen = Phone.Screen();
            // After More and then Less, only the first two forecast days remain: 28°/40° and
            // 28°/41° stay, and 29°/41° is hidden.
            Assert.Contains("28°/40°", screen);
            Assert.Contains("28°/41°", screen);
            Assert.DoesNotContain("29°/41°", screen);
            TapShownText(MainScreen, "Warnings");
            TapShownText(MainScreen, "More");
            // On Warnings, More shows Gautam Buddh Nagar; Less then hides it but keeps Gurugram.
            Assert.Contains("Gautam Buddh Nagar", Phone.Screen());
            TapShownText(MainScreen, "Less");
            screen = Phone.Screen();
            Assert.Contains("Gurugram", screen);
            Assert.DoesNotContain("Gautam Buddh Nagar", screen);

            EndApp();
            DeviceState.Location = ParseLocation(Chennai);
            Boot();
            TapShownText(MainScreen, "Radar");
            screen = Phone.Screen();
            // Chennai shows the radar list instead, with three radars in this order.
            Assert.True(Phone.MainViewModel.RadarsDataVisibilty);
            Assert.Equal(new[] { "Chennai", "Sriharikota", "Karaikal" }, Phone.MainViewModel.RadarInfoList.Select(radar => radar.RadarStation));
            Assert.Contains("VVP", screen);
            Assert.DoesNotContain("MAX (Z)", screen);

            // A station without radars still loads, with no radar shown.
            EndApp();
            // Clears the radars of Chennai's station before the restart, so the next start loads
            // without them.
            Server.Services.GetRequiredService<MausamData>().Stations.Single(s => s.Id == 43279).Radars.Clear();
            Boot();
            TapShownText(MainScreen, "Radar");
            Assert.Equal("Chennai", Phone.MainViewModel.TitleLabel);
            // Neither the default radar view nor the radar list is shown.
            Assert.False(Phone.MainViewModel.DefaultRadarVisibilty || Phone.MainViewModel.RadarsDataVisibilty);
        }

        /// <summary>
        /// Pumps until the main page shows the station's weather and no loader is up.
        /// </summary>
        private static void ShowsStation(string station)
        {
            Phone.Settle(() => Phone.MainViewModel?.TitleLabel == station
                && !OpenPopups.OfType<CustomLoaderPopupPage>().Any());
        }

        /// <summary>
        /// The user taps the shown navigation-bar icon bound to this command.
        /// </summary>
        private static void TapIcon(ICommand command)
        {
            // Single throws unless exactly one shown button is bound to the command.
            Tap(ShownElements(MainScreen).OfType<ImageButton>().Single(button => button.Command == command));
        }
    }
}
