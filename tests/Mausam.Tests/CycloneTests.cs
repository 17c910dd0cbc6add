/*
 * Drives the cyclone page end to end on a simulated phone placed in Chennai. It opens the page
 * from the menu offline and then online, visits the information page and comes back, and checks
 * the bulletins tab against the server's national bulletins. It then runs the download command
 * through a refused-then-granted storage permission and taps the resulting notification. Open is
 * the shared way in: it waits until the view model holds bulletins. Later steps build on earlier
 * ones. The expected file paths from the first download are reused to force save failures, and the
 * alert list is left uncleared so the last step can count it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using AndroidLauncher;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.ViewModels.CycloneIntegration;
using Mausam.Mobile.Views.CycloneIntegration;
using MausamServer;
using Microsoft.Extensions.DependencyInjection;
using Plugin.LocalNotification;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace Mausam.Tests
{
    public class CycloneTests : PhoneTest
    {
        /// <summary>
        /// Latitude and longitude as text, in the form ParseLocation reads; it is set before Boot
        /// so the app starts at this position.
        /// </summary>
        private const string Chennai = "13.0,80.2";

        [Fact]
        public void CyclonePageBulletinsDownloadAndBack()
        {
            DeviceState.Location = ParseLocation(Chennai);
            Boot();
            INavigation navigation = Xamarin.Forms.Application.Current.MainPage.Navigation;
            // Collects alert messages in the order they are shown; it is cleared and counted at
            // several steps below, so each assertion only sees the alerts of its own step.
            List<string> alerts = AlertsShown();

            // Offline: only an alert.
            DeviceState.Online = false;
            TapShownText(MenuPage, "Cyclone");
            // The assertion after Settle reads alerts[0], so it must wait until the alert has
            // actually been shown.
            Phone.Settle(() => alerts.Count == 1);
            Assert.Equal("Please check your internet connection and try again.", alerts[0]);
            // Offline, the page is never pushed, so the modal stack stays empty.
            Assert.Empty(navigation.ModalStack);

            DeviceState.Online = true;
            Page cyclone = Open(navigation);
            // This view model belongs to the first opening only; later openings read
            // BindingContext again from the newly pushed page.
            var model = (CycloneWebViewPageViewModel)cyclone.BindingContext;

            // The info page, and back.
            TapShown(cyclone, e => IsIcon(e, "offlineInfo"));
            Phone.Settle(() => navigation.ModalStack.LastOrDefault() is CycloneInformationPage);
            Page info = navigation.ModalStack.Last();
            // The information page holds exactly one web view, and its source URL must be the
            // constant one.
            Assert.Equal(GlobalConstants.CycloneInfoUrl, ((UrlWebViewSource)ShownElements(info).OfType<WebView>().Single().Source).Url);
            TapShown(info, e => IsIcon(e, "back"));
            Phone.Settle(() => navigation.ModalStack.LastOrDefault() == cyclone);

            // The bulletins tab shows the server's national bulletins.
            TapShownText(cyclone, "Bulletins");
            // The order is checked, not only the titles: 3, then 2, then 1.
            Assert.Equal(new[] { "National Bulletin 3", "National Bulletin 2", "National Bulletin 1" }, model.NationalBulletin.Select(b => b.Title));
            // One carousel child per bulletin, so three.
            Assert.Equal(3, ShownElements(cyclone).OfType<CarouselView>().Single().LogicalChildren.Count);

            // Download all (the page keeps its download button hidden, so its bound command runs):
            // storage refused at first, then allowed from the alert's OK.
            DeviceState.PermissionsDenied = true;
            // Cleared so that the count of two alerts below counts only this download.
            alerts.Clear();
            // Answering the permission alert with OK also lifts the refusal, so the request that
            // follows succeeds; the alert's text is checked below as the first of the two alerts.
            Xamarin.Forms.Platform.Android.Platform.AlertAnswer = alert =>
            {
                DeviceState.PermissionsDenied = false;
                return true;
            };
            OnMainLoop(() => model.StartDownloadCommand.Execute(null));
            string pictures = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Pictures");
            // The expected path of each bulletin is the file name of its image URL inside the
            // user's Pictures folder; for example, an ImageURL ending in b3.png gives
            // Pictures/b3.png.
            string[] files = model.NationalBulletin.Select(b => Path.Combine(pictures, Path.GetFileName(b.ImageURL))).ToArray();
            // Waits for both conditions: every file exists and the success alert has followed the
            // permission alert.
            Phone.Settle(() => files.All(File.Exists) && alerts.Count == 2);
            Assert.Equal(new[] { "Storage permission is needed to save the bulletins. Allow it?", "Bulletins downloaded successfully." }, alerts);
            // Notification id 100 is the one tapped below.
            Assert.Contains("Notification 100: Mausam: Bulletin downloaded. Tap to open it.", DeviceState.Shown);

            // Tapping the notification opens the image in the phone's viewer.
            int opened = Android.App.Application.ExternalIntents.Count;
            OnMainLoop(() => Assert.True(NotificationCenter.Current.Tap(100)));
            Phone.Settle(() => Android.App.Application.ExternalIntents.Count > opened);
            Intent view = Android.App.Application.ExternalIntents.Last();
            Assert.Equal(Intent.ActionView, view.Action);
            // The view intent must point at one of the saved bulletin files.
            Assert.Contains(view.Data.ToString(), files);

            TapShown(cyclone, e => IsIcon(e, "back"));
            Phone.Settle(() => navigation.ModalStack.Count == 0);
            // Closing the page returns to the main page, which still shows Chennai.
            Assert.Equal("Chennai", Phone.MainViewModel.TitleLabel);

            // Opened again, the closed page no longer answers the downloads, and files that
            // cannot be written are reported as not saved.
            foreach (string file in files)
            {
                // A directory at each file's path makes writing that file fail, which produces the
                // not-saved alerts below.
                File.Delete(file);
                Directory.CreateDirectory(file);
            }
            cyclone = Open(navigation);
            alerts.Clear();
            OnMainLoop(() => ((CycloneWebViewPageViewModel)cyclone.BindingContext).StartDownloadCommand.Execute(null));
            // Waits for at least one alert per file; the exact comparison after it then rules out
            // any extra alert, including one from the page closed earlier.
            Phone.Settle(() => alerts.Count >= files.Length);
            Assert.Equal(Enumerable.Repeat("The bulletin could not be saved.", files.Length), alerts);
            TapShown(cyclone, e => IsIcon(e, "back"));
            Phone.Settle(() => navigation.ModalStack.Count == 0);

            // With no national bulletin issued, downloading finds nothing to save.
            Server.Services.GetRequiredService<MausamData>().Bulletins.Remove("NationalBulletins");
            cyclone = Open(navigation);
            OnMainLoop(() => ((CycloneWebViewPageViewModel)cyclone.BindingContext).StartDownloadCommand.Execute(null));
            // Waits until no popup is left open.
            Phone.Settle(() => !OpenPopups.Any());
            // The alert list was not cleared after the previous step, so an unchanged count means
            // this download showed no alert at all.
            Assert.Equal(files.Length, alerts.Count);
        }

        /// <summary>
        /// The user opens the cyclone page from the menu; it shows once its bulletins have loaded.
        /// </summary>
        private static Page Open(INavigation navigation)
        {
            TapShownText(MenuPage, "Cyclone");
            // The null-conditional chain keeps the condition false both while no modal is pushed
            // and while the pushed page's bulletins are still null.
            Phone.Settle(() => (navigation.ModalStack.LastOrDefault()?.BindingContext as CycloneWebViewPageViewModel)?.NationalBulletin != null);
            return navigation.ModalStack.Last();
        }

        private static bool IsIcon(Element element, string file)
        {
            // True only for an Image whose source is a file source with exactly this file name;
            // any other source gives null and so false.
            return element is Image image && (image.Source as FileImageSource)?.File == file;
        }
    }
}
