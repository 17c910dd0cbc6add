/*
 * Replaces the Android renderer for every Xamarin.Forms WebView to allow pinch zoom without
 * on-screen zoom buttons, and to open pages zoomed out so their full width fits. The settings are
 * applied only once the native control exists.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using Mausam.Mobile.Droid.Renderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(WebView), typeof(CustomWebViewRenderer))]
namespace Mausam.Mobile.Droid.Renderers
{
    public class CustomWebViewRenderer : WebViewRenderer
    {
        public CustomWebViewRenderer(Context context) : base(context)
        {

        }
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {

            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.Settings.BuiltInZoomControls = true;
                Control.Settings.DisplayZoomControls = false;
                Control.Settings.SetSupportZoom(true);
                Control.Settings.LoadWithOverviewMode = true;
                Control.Settings.UseWideViewPort = true;
            }
        }
    }
}
