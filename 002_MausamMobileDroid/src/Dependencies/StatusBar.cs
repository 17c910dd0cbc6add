/*
 * Lets shared code change the Android status bar through MainActivity's window.
 */
using Mausam.Mobile.Dependencies;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace Mausam.Mobile.Droid.Dependencies
{
    public class StatusBar : IStatusBar
    {
        public void SetStatusBar(Color color)
        {
            var activity = MainActivity.Instance;

            // The flag lets the window draw the system bar background, so the colour set next
            // takes effect. Versions below API 21 are left unchanged.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                activity.Window.AddFlags(Android.Views.WindowManagerFlags.DrawsSystemBarBackgrounds);
                activity.Window.SetStatusBarColor((Color.Transparent).ToAndroid());
            }
        }
    }
}
