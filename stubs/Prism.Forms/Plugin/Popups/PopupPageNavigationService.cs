// Stand-in for Prism.Plugin.Popups: navigation that shows registered PopupPages on the popup stack.
using System.Linq;
using System.Threading.Tasks;
using Prism.Ioc;
using Prism.Navigation;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace Prism.Plugin.Popups
{
    /// <summary>
    /// A PageNavigationService that pushes a PopupPage on <see cref="IPopupNavigation"/> and whose
    /// GoBackAsync, while a popup is open, closes it and hands the parameters to the page beneath.
    /// </summary>
    public class PopupPageNavigationService : PageNavigationService
    {
        private readonly IPopupNavigation _popupNavigation;

        public PopupPageNavigationService(IContainerProvider container, IPopupNavigation popupNavigation)
            : base(container)
        {
            _popupNavigation = popupNavigation;
        }

        /// <summary>
        /// Closes this service's popup (or the top one) and calls OnNavigatedTo on the view model of
        /// the popup or page beneath; with no popup open it goes back as PageNavigationService does.
        /// </summary>
        public override async Task<INavigationResult> GoBackAsync(INavigationParameters parameters = null)
        {
            var popup = Page as PopupPage;
            if (popup == null || !_popupNavigation.PopupStack.Contains(popup))
            {
                popup = _popupNavigation.PopupStack.LastOrDefault();
            }
            if (popup == null)
            {
                return await base.GoBackAsync(parameters);
            }
            await _popupNavigation.RemovePageAsync(popup);
            NavigatedFrom(popup, parameters);
            NavigatedTo(_popupNavigation.PopupStack.LastOrDefault() ?? CurrentPage, parameters);
            return Result();
        }

        protected override Task ShowAsync(Page current, Page page, bool? useModalNavigation, bool animated)
        {
            return page is PopupPage popup ? _popupNavigation.PushAsync(popup, animated) : base.ShowAsync(current, page, useModalNavigation, animated);
        }
    }

    public static class PopupRegistrationExtensions
    {
        /// <summary>
        /// Registers <see cref="PopupNavigation.Instance"/> as IPopupNavigation and makes every
        /// INavigationService a PopupPageNavigationService.
        /// </summary>
        public static IContainerRegistry RegisterPopupNavigationService(this IContainerRegistry containerRegistry)
        {
            return containerRegistry.RegisterInstance(PopupNavigation.Instance)
                .Register<INavigationService, PopupPageNavigationService>();
        }
    }
}
