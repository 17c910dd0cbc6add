// Stand-in for the phone itself: it installs the Android head, starts its MainLauncher activity,
// pumps the main loop and reads what the screen shows. The launcher's runs and the tests boot the
// app through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.OS;
using Mausam.Mobile.ViewModels;
using Mausam.Mobile.Views.Popup;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace AndroidLauncher
{
    public static class Phone
    {
        /// <summary>
        /// How long the phone waits for the app to settle before it gives up.
        /// </summary>
        public static TimeSpan Timeout { get; set; } = TimeSpan.FromSeconds(60);

        /// <summary>
        /// The main page's view model, once the app shows it.
        /// </summary>
        public static MainPageViewModel MainViewModel
        {
            get
            {
                var detail = (Xamarin.Forms.Application.Current?.MainPage as MasterDetailPage)?.Detail;
                var page = (detail as NavigationPage)?.CurrentPage ?? detail;
                return page?.BindingContext as MainPageViewModel;
            }
        }

        /// <summary>
        /// Taps the app's icon and waits until the main page has loaded.
        /// </summary>
        public static void Boot()
        {
            // Installing the app gives it its private files folder.
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.Create);
            Platform.ExtraPages = () => PopupNavigation.Instance.PopupStack;
            Android.App.Application.Launch(typeof(Mausam.Mobile.Droid.MainActivity).Assembly);
            Settle();
        }

        /// <summary>
        /// Pumps the main loop until the main page shows its weather, the offline view or the
        /// location message, no loader is up, and that has held for a while.
        /// </summary>
        public static void Settle()
        {
            Settle(() =>
            {
                MainPageViewModel model = MainViewModel;
                return model != null
                    && (model.StateWeatherDataModel != null || model.OfflineVisibility || model.PermissionMessageVisibility)
                    && !PopupNavigation.Instance.PopupStack.OfType<CustomLoaderPopupPage>().Any();
            });
        }

        /// <summary>
        /// Pumps the main loop until the condition has held for half a second.
        /// </summary>
        public static void Settle(Func<bool> done)
        {
            DateTime heldSince = DateTime.MaxValue;
            bool settled = Looper.MainLooper.RunUntil(() =>
            {
                if (!done())
                {
                    heldSince = DateTime.MaxValue;
                    return false;
                }
                if (heldSince == DateTime.MaxValue)
                {
                    heldSince = DateTime.UtcNow;
                }
                return DateTime.UtcNow - heldSince > TimeSpan.FromMilliseconds(500);
            }, Timeout);
            if (!settled)
            {
                throw new TimeoutException("The app did not settle:" + System.Environment.NewLine + Screen());
            }
        }

        /// <summary>
        /// The texts the screen shows: the menu, the page on top and each open popup.
        /// </summary>
        public static string Screen()
        {
            var text = new StringBuilder();
            var pages = new List<Page>();
            Page main = Xamarin.Forms.Application.Current?.MainPage;
            if (main is MasterDetailPage masterDetail)
            {
                pages.Add(masterDetail.Master);
                main = masterDetail.Detail;
            }
            pages.Add((main as NavigationPage)?.CurrentPage ?? main);
            pages.AddRange(main?.Navigation.ModalStack ?? Enumerable.Empty<Page>());
            pages.AddRange(PopupNavigation.Instance.PopupStack);
            foreach (Page page in pages.Where(p => p != null))
            {
                text.AppendLine($"== {page.GetType().Name} {page.Title}".TrimEnd());
                Texts(page, text);
            }
            return text.ToString();
        }

        private static void Texts(Element element, StringBuilder text)
        {
            if (element is VisualElement visual && !visual.IsVisible)
            {
                return;
            }
            string shown = element switch
            {
                Label label => label.FormattedText?.ToString() ?? label.Text,
                Button button => button.Text,
                Entry entry => string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text,
                _ => null,
            };
            if (!string.IsNullOrWhiteSpace(shown))
            {
                text.AppendLine("  " + shown.Trim());
            }
            foreach (Element child in Platform.Children(element))
            {
                Texts(child, text);
            }
        }
    }
}
