// Stand-in for Rg.Plugins.Popup: the app-wide popup stack.
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Pages;

namespace Rg.Plugins.Popup.Services
{
    /// <summary>
    /// Holds the one popup stack of the app. A pushed popup gets Appearing, a removed one Disappearing.
    /// </summary>
    public class PopupNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> _popupStack = new List<PopupPage>();

        public static IPopupNavigation Instance { get; } = new PopupNavigation();

        public IReadOnlyList<PopupPage> PopupStack
        {
            get { return _popupStack; }
        }

        public Task PushAsync(PopupPage page, bool animate = true)
        {
            _popupStack.Add(page);
            page.SendAppearing();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Closes the top popup; with none open it does nothing.
        /// </summary>
        public Task PopAsync(bool animate = true)
        {
            return _popupStack.Count == 0 ? Task.CompletedTask : RemovePageAsync(_popupStack[_popupStack.Count - 1], animate);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (_popupStack.Count > 0)
            {
                await PopAsync(animate);
            }
        }

        public Task RemovePageAsync(PopupPage page, bool animate = true)
        {
            if (_popupStack.Remove(page))
            {
                page.SendDisappearing();
            }
            return Task.CompletedTask;
        }
    }
}
