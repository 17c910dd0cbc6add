/*
 * The launcher icon starts this activity, which starts MainActivity and then closes itself.
 */
using Android.App;
using Android.Content;
using Android.OS;

namespace Mausam.Mobile.Droid.Front_Tab
{
    /// <summary>
    /// The launcher entry: starts MainActivity and closes.
    /// </summary>
    [Activity(Label = "Mausam", Icon = "@drawable/icon", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            StartActivity(new Intent(this, typeof(MainActivity)));
            // Finishing inside OnCreate skips OnStart and OnResume for this activity and removes
            // it from the task.
            Finish();
        }
    }
}
