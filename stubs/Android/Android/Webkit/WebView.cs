// Stand-in for Android.Webkit.WebView and WebSettings.
using Android.Content;
using Android.Views;

namespace Android.Webkit
{
    /// <summary>
    /// Loads and draws no pages, and its settings are only stored values, unlike a real WebView.
    /// </summary>
    public class WebView : View
    {
        public WebView(Context context) : base(context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings();
    }

    public class WebSettings
    {
        public bool BuiltInZoomControls { get; set; }

        public bool DisplayZoomControls { get; set; } = true;

        public bool LoadWithOverviewMode { get; set; }

        public bool UseWideViewPort { get; set; }

        public bool SupportsZoom { get; private set; } = true;

        public void SetSupportZoom(bool support)
        {
            SupportsZoom = support;
        }
    }
}
