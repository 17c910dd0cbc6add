/*
 * Tests the station search popup, the favourite icon, the menu's favourite cards and their delete
 * mode, the language popup, and how favourites are synced between the server's DeviceStore and the
 * app's local SQLite table. Each test starts the app in Bengaluru and then works through small
 * helpers. These helpers find shown elements, tap them, type into the entry or pick list rows on
 * the main loop, and wait with Phone.Settle. Store reaches the server's record of favourites kept
 * under Device, and Table reads the app's local table, so a test can compare the two sides.
 * Dispose puts back the four thread cultures.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Android.Appwidget;
using AndroidLauncher;
using Mausam.Mobile.Droid.WidgetHelper;
using Mausam.Mobile.Models;
using Mausam.Mobile.Services.Database;
using Mausam.Mobile.ViewModels;
using Mausam.Mobile.ViewModels.Shared;
using Mausam.Mobile.Views.Popup;
using Mausam.Mobile.Views.Shared;
using MausamServer;
using Microsoft.Extensions.DependencyInjection;
using SQLite;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using Platform = Xamarin.Forms.Platform.Android.Platform;

namespace Mausam.Tests
{
    /// <summary>
    /// Jobs 4, 5, 6 and 8: the search popup, adding favourites, the menu's favourites and the
    /// language popup; then the search filter, the single-select popup and the favourites sync.
    /// </summary>
    public class LocationsTests : PhoneTest, IDisposable
    {
        /// <summary>
        /// The key passed to every Store call, so favourites added before boot and favourites read
        /// afterwards belong to the same phone.
        /// </summary>
        private const string Device = "test-device";
        /// <summary>
        /// xUnit builds a new instance for each test, so these four fields capture the cultures as
        /// they were when that test began.
        /// </summary>
        private readonly CultureInfo _culture = CultureInfo.CurrentCulture;
        private readonly CultureInfo _uiCulture = CultureInfo.CurrentUICulture;
        private readonly CultureInfo _defaultCulture = CultureInfo.DefaultThreadCurrentCulture;
        private readonly CultureInfo _defaultUiCulture = CultureInfo.DefaultThreadCurrentUICulture;

        [Fact]
        public void SearchFiltersAsYouTypeAndThePickedStationShows()
        {
            StartInBengaluru();
            SearchLocationPopupPage popup = OpenSearch();
            // Only Chennai contains "che" among the stations.
            Type(popup, "che");
            Assert.Equal(new[] { "Chennai" }, Stations(popup));
            // Tapping the popup's first image button brings back all six stations and shows the
            // search icon again.
            Tap(Find<ImageButton>(popup));
            Assert.Equal(6, Stations(popup).Count);
            Assert.True(((SearchLocationPopupPageViewModel)popup.BindingContext).SearchIconVisibility);
            Type(popup, "che");
            // Row 0 is the only match, Chennai.
            PickRow(Find<ListView>(popup), 0);
            // Waits both for the title to change and for the popup to close.
            Phone.Settle(() => Phone.MainViewModel.TitleLabel == "Chennai" && !OpenPopups.Any());
            Assert.Contains("Chennai", Phone.Screen());
        }

        [Fact]
        public void FavouriteIconAddsTheShownStation()
        {
            StartInBengaluru();
            MainPageViewModel main = Phone.MainViewModel;
            Assert.True(main.LocationNavogationIconVisible);
            // The favourite icon is found by the command it is bound to, not by its image.
            Tap(Find<ImageButton>(MainPage, b => b.Command == main.FavouritelocationCommand));
            Phone.Settle(() => main.FavouriteLocationSucessIconVisiblity && !OpenPopups.Any());
            Assert.False(main.LocationNavogationIconVisible);
            // The server holds just this one station, and the local table has a single matching
            // row.
            Assert.Equal(new[] { 43295 }, Store.Favourites(Device));
            Assert.Equal(43295, Assert.Single(Table()).StationId);
            Assert.Contains("Bengaluru", Labels(MenuPage));
        }

        [Fact]
        public void MenuFavouritesOpenEnterDeleteModeCancelAndDelete()
        {
            // Both favourites are on the server before boot, so the app builds their menu cards
            // from the server.
            Store.AddFavourite(Device, 42182);
            Store.AddFavourite(Device, 43279);
            StartInBengaluru();
            // A home-screen widget is placed so the test can check that choosing a favourite also
            // updates it.
            int widget = AppWidgetManager.PlaceWidget(typeof(Widget_White_Provider));
            Tap(Card("Chennai"));
            Phone.Settle(() => Phone.MainViewModel.TitleLabel == "Chennai" && WidgetShows(widget, "Chennai"));

            // A long press on one card turns on delete mode for every card.
            LongPress(Card("Chennai"));
            Assert.True(MenuModel.IsDeleteSelected);
            Assert.All(MenuModel.FavouriteLocations, f => Assert.True(f.IsDelete));
            // The first shown button in the menu cancels delete mode and clears IsDelete on each
            // card.
            Tap(Find<Xamarin.Forms.Button>(MenuPage));
            Assert.All(MenuModel.FavouriteLocations, f => Assert.False(f.IsDelete));

            // Deleting the shown station falls back to where the phone is now, in Hyderabad.
            List<string> alerts = AlertsShown();
            // The phone moves to Hyderabad before the delete, so the fallback after deleting the
            // shown station lands there.
            DeviceState.Location = ParseLocation("17.45,78.47");
            LongPress(Card("Chennai"));
            // The card's delete control is the stack layout inside it that has a gesture
            // recognizer.
            Tap(Find<StackLayout>(Card("Chennai"), s => s.GestureRecognizers.Any()));
            Phone.Settle(() => Phone.MainViewModel.TitleLabel == "Hyderabad" && !OpenPopups.OfType<CustomLoaderPopupPage>().Any());
            // Only 42182 is left on the server, and the one local row left is New Delhi.
            Assert.Equal(new[] { 42182 }, Store.Favourites(Device));
            Assert.Equal("New Delhi", Assert.Single(Table()).StateName);
            // Unsubscribes with the list itself as the subscriber, so no later alert is added to
            // it.
            MessagingCenter.Unsubscribe<Page, AlertArguments>(alerts, Page.AlertSignalName);
            Assert.Contains(alerts, a => a.Contains("Chennai"));
            Assert.DoesNotContain("Chennai", Labels(MenuPage));
            // Removes the widget placed at the start of this test.
            AppWidgetManager.RemoveWidget(widget);
        }

        [Fact]
        public void LanguagePopupSwitchesToHindiAndBack()
        {
            StartInBengaluru();
            ChooseLanguage("hi-IN");
            // The station title is translated, not only the menu.
            Assert.Equal("बेंगलुरु", Phone.MainViewModel.TitleLabel);
            Assert.Contains("स्थान", Labels(MenuPage));
            Assert.Contains("हिंदी", Labels(MenuPage));
            // Search must still open and close while Hindi is active.
            Close(OpenSearch());
            ChooseLanguage("en-IN");
            Assert.Equal("Bengaluru", Phone.MainViewModel.TitleLabel);
            Assert.Contains("Locations", Labels(MenuPage));
        }

        [Fact]
        public void SearchMatchesTheNamesOfTheAppLanguageOnly()
        {
            StartInBengaluru();
            SearchLocationPopupPage popup = OpenSearch();
            // The query is upper case and has a trailing space, yet it still yields New Delhi.
            Type(popup, "DEL ");
            Assert.Equal(new[] { "New Delhi" }, Stations(popup));
            // A Hindi name matches nothing while the app is in English.
            Type(popup, "मुंबई");
            Assert.Empty(Stations(popup));
            Close(popup);

            ChooseLanguage("hi-IN");
            popup = OpenSearch();
            // The Hindi popup shows the Hindi name in parentheses; typing that same text next
            // finds Mumbai.
            Assert.Contains("(मुंबई)", Labels(popup));
            Type(popup, "मुंबई");
            Assert.Equal(new[] { "Mumbai" }, Stations(popup));
            // In Hindi, the English name no longer matches.
            Type(popup, "Mumbai");
            Assert.Empty(Stations(popup));
            // An empty query shows all six stations again.
            Type(popup, "");
            Assert.Equal(6, Stations(popup).Count);
        }

        [Fact]
        public void LanguagePopupKeepsOneSelectionAndCancelDiscardsIt()
        {
            StartInBengaluru();
            SingleSelectPopupPage popup = OpenLanguages();
            // Row turns a language code into its list index, so the test does not depend on the
            // order of the items.
            PickRow(Find<ListView>(popup), Row(popup, "en-IN"));
            Assert.Equal(new[] { "en-IN" }, Selected(popup));
            PickRow(Find<ListView>(popup), Row(popup, "hi-IN"));
            Assert.Equal(new[] { "hi-IN" }, Selected(popup));
            // Cancel is found by its XAML name.
            Tap(popup.FindByName<StackLayout>("CancelLayout"));
            Phone.Settle(() => !OpenPopups.Any());
            // After Cancel, English is still applied, and reopening shows en-IN selected, so the
            // Hindi pick was thrown away.
            Assert.Equal("English", MenuModel.SelectedLanguage);
            Assert.Equal("Bengaluru", Phone.MainViewModel.TitleLabel);
            Assert.Equal(new[] { "en-IN" }, Selected(OpenLanguages()));
        }

        [Fact]
        public void FavouritesFollowTheServerUnlessItCannotBeReached()
        {
            Store.AddFavourite(Device, 42182);
            Store.AddFavourite(Device, 43279);
            // The app's database file in the Personal folder, created if missing. Writing it
            // before boot gives the app a local favourites table that differs from the server's.
            string dbFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "Mausam.db3");
            using (var db = new SQLiteConnection(dbFile))
            {
                db.CreateTable<FavouriteLocationsUI>();
                // The local rows are Chennai (selected) and Bengaluru, while the server holds
                // 42182 and Chennai's 43279.
                db.Insert(new FavouriteLocationsUI { StateName = "Chennai", StationId = 43279, Lattitude = 12.9944f, Longitude = 80.1806f, IsSelected = true });
                db.Insert(new FavouriteLocationsUI { StateName = "Bengaluru", StationId = 43295, Lattitude = 12.9667f, Longitude = 77.5833f });
            }
            StartInBengaluru();
            Phone.Settle(() => Labels(MenuPage).Contains("New Delhi"));
            // After sync, the local table follows the server: Bengaluru, which was only local, is
            // gone, and New Delhi is added.
            Assert.Equal(new[] { "Chennai", "New Delhi" }, Table().Select(f => f.StateName).OrderBy(n => n));
            // The row kept from before keeps its IsSelected flag through the sync.
            Assert.True(Table().Single(f => f.StationId == 43279).IsSelected);

            EndApp();
            // Offline, the restart cannot reach the server, so the two synced rows stay as they
            // are.
            DeviceState.Online = false;
            StartInBengaluru();
            Assert.Equal(2, Table().Count);
            Assert.Contains("New Delhi", Labels(MenuPage));

            EndApp();
            DeviceState.Online = true;
            // Emptying the server's list while online makes the next start remove every local row.
            Store.RemoveFavourite(Device, 42182);
            Store.RemoveFavourite(Device, 43279);
            StartInBengaluru();
            Phone.Settle(() => MenuModel.NoFavouriteLocations);
            Assert.Empty(Table());
        }

        /// <summary>
        /// A Hindi run leaves the test thread's cultures Hindi; the next test starts as before.
        /// </summary>
        public void Dispose()
        {
            CultureInfo.CurrentCulture = _culture;
            CultureInfo.CurrentUICulture = _uiCulture;
            // The defaults are reset as well as the current thread's values, because threads
            // created later take the defaults.
            CultureInfo.DefaultThreadCurrentCulture = _defaultCulture;
            CultureInfo.DefaultThreadCurrentUICulture = _defaultUiCulture;
        }

        /// <summary>
        /// Starts the app on a phone in Bengaluru, whose station has no warning in force, so no
        /// warning popup covers the screen.
        /// </summary>
        private static void StartInBengaluru()
        {
            // Coordinates near Bengaluru, read by ParseLocation before Boot.
            DeviceState.Location = ParseLocation("12.97,77.58");
            Boot();
        }

        private DeviceStore Store
        {
            // Resolved from the server's services on each read.
            get { return Server.Services.GetRequiredService<DeviceStore>(); }
        }

        private static MasterDetailPage Shell
        {
            get { return (MasterDetailPage)Xamarin.Forms.Application.Current.MainPage; }
        }

        private static MasterPageViewModel MenuModel
        {
            get { return (MasterPageViewModel)Shell.BindingContext; }
        }

        private static Page MainPage
        {
            // Detail may be wrapped in a NavigationPage; in that case its current page is the main
            // page, otherwise Detail itself is.
            get { return (Shell.Detail as NavigationPage)?.CurrentPage ?? Shell.Detail; }
        }

        private static List<FavouriteLocationsUI> Table()
        {
            // Builds a new DBServices on each call and returns the rows its Get reads from the
            // local table.
            return new DBServices<FavouriteLocationsUI>().Get();
        }

        private static T Find<T>(Element root, Func<T, bool> match = null)
        {
            // Returns the first shown element of type T that matches. With no match, First throws
            // and the test fails at the lookup.
            return ShownElements(root).OfType<T>().First(match ?? (x => true));
        }

        private static List<string> Labels(Element root)
        {
            // FormattedText is read first, so labels built from spans are compared by their text
            // too.
            return ShownElements(root).OfType<Label>().Select(l => l.FormattedText?.ToString() ?? l.Text).ToList();
        }

        private static void LongPress(View view)
        {
            // The long click is performed on the platform view that the renderer made for this
            // Forms view.
            OnMainLoop(() => Platform.GetRenderer(view).View.PerformLongClick());
        }

        /// <summary>
        /// The user taps a row of a list, as the platform's list reports it.
        /// </summary>
        private static void PickRow(ListView list, int row)
        {
            // NotifyRowTapped needs both the index and the templated cell at that index.
            OnMainLoop(() => list.NotifyRowTapped(row, ((ITemplatedItemsView<Cell>)list).TemplatedItems[row]));
        }

        /// <summary>
        /// The favourite's card in the menu.
        /// </summary>
        private static Frame Card(string station)
        {
            // A card is identified by the station name of the favourite it is bound to.
            return Find<Frame>(MenuPage, f => (f.BindingContext as FavouriteLocationsUI)?.StateName == station);
        }

        private static bool WidgetShows(int widget, string text)
        {
            // Comparing with true turns a missing widget, which gives null, into false.
            return AppWidgetManager.HomeScreen[widget]?.Texts.Values.Contains(text) == true;
        }

        private static SearchLocationPopupPage OpenSearch()
        {
            // The search icon is found by its bound command.
            Tap(Find<ImageButton>(MainPage, b => b.Command == Phone.MainViewModel.SearchHandlerCommand));
            // Waits until the popup's list is visible, not only until the popup is pushed.
            Phone.Settle(() => OpenPopups.LastOrDefault() is SearchLocationPopupPage page
                && ((SearchLocationPopupPageViewModel)page.BindingContext).ListViewVisibility);
            return (SearchLocationPopupPage)OpenPopups.Last();
        }

        /// <summary>
        /// The search popup's back arrow.
        /// </summary>
        private static void Close(SearchLocationPopupPage popup)
        {
            // The back arrow is the popup's first shown image that has a gesture recognizer.
            Tap(Find<Image>(popup, i => i.GestureRecognizers.Any()));
            Phone.Settle(() => !OpenPopups.Contains(popup));
        }

        private static void Type(Page popup, string text)
        {
            Entry entry = Find<Entry>(popup);
            // Setting Text on the main loop raises TextChanged, as typing would.
            OnMainLoop(() => entry.Text = text);
        }

        /// <summary>
        /// The stations the search list shows (none while the list is hidden).
        /// </summary>
        private static List<string> Stations(Page popup)
        {
            ListView list = ShownElements(popup).OfType<ListView>().FirstOrDefault();
            // A hidden list counts as no matches, so tests can assert an empty result.
            return list == null ? new List<string>() : list.ItemsSource.Cast<LocationModel>().Select(l => l.Station).ToList();
        }

        private static SingleSelectPopupPage OpenLanguages()
        {
            // The language row is the menu grid that has a gesture recognizer and whose labels
            // include the current language name.
            Tap(Find<Grid>(MenuPage, g => g.GestureRecognizers.Any() && Labels(g).Contains(MenuModel.SelectedLanguage)));
            Phone.Settle(() => OpenPopups.LastOrDefault() is SingleSelectPopupPage);
            return (SingleSelectPopupPage)OpenPopups.Last();
        }

        private static int Row(Page popup, string language)
        {
            // Gives -1 when no item has the code.
            return Find<ListView>(popup).ItemsSource.Cast<PopupItem>().ToList().FindIndex(p => p.LanguageShortCode == language);
        }

        private static List<string> Selected(Page popup)
        {
            // The codes of every item marked IsSelected; the tests expect exactly one of them.
            return Find<ListView>(popup).ItemsSource.Cast<PopupItem>().Where(p => p.IsSelected).Select(p => p.LanguageShortCode).ToList();
        }

        /// <summary>
        /// Menu language row, the language's row in the popup, OK; waits for the rebuilt pages.
        /// </summary>
        private static void ChooseLanguage(string language)
        {
            SingleSelectPopupPage popup = OpenLanguages();
            PickRow(Find<ListView>(popup), Row(popup, language));
            // The OK button: the second tappable layout of the button row (Cancel is the first).
            Tap(ShownElements(popup).OfType<StackLayout>().Last(s => s.GestureRecognizers.Any()));
            // The title the main page shows once the chosen language is applied.
            string station = language == "hi-IN" ? "बेंगलुरु" : "Bengaluru";
            // MainViewModel can be null while the pages are rebuilt, so the null-conditional keeps
            // the condition false until then.
            Phone.Settle(() => Phone.MainViewModel?.TitleLabel == station && !OpenPopups.Any());
        }
    }
}
