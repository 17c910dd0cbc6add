using Xamarin.Forms;

namespace Mausam.Mobile.CustomControls
{
    /// <summary>
    /// Custom webview control to change url source and HTML source based script.
    /// </summary>
    public class CustomWebView : WebView
    {
        /// <summary>
        /// Adds no members, so it behaves as a plain WebView.
        /// </summary>
        public CustomWebView()
        {
        }
    }
}
