using Android.App;
using Android.Content;
using Android.OS;

namespace Mausam.Mobile.Droid.Front_Tab
{
    /// <summary>
    /// The launcher entry: starts MainActivity with the same extras (a notification's data) and
    /// closes.
    /// </summary>
    [Activity(Label = "Mausam", Icon = "@drawable/icon", MainLauncher = true, NoHistory = true)]
    public class SplashActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            var mainIntent = new Intent(this, typeof(MainActivity));
            if (Intent?.Extras != null)
            {
                mainIntent.PutExtras(Intent.Extras);
            }
            StartActivity(mainIntent);
            Finish();
        }
    }
}
