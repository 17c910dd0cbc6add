using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Mausam.Mobile.Droid.Dependencies;
using Mausam.Mobile.Droid.Effects;
using Mausam.Mobile.Droid.TranslateLanguage;
using Mausam.Mobile.Droid.WidgetHelper;
using Mausam.Mobile.GlobalHelpers;
using Mausam.Mobile.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

// The ids are the values of GlobalConstants.EffectName and EntryEffectName, which the shared
// RoutingEffects resolve as "Mausam.Mobile.Effects.<id>".
[assembly: ResolutionGroupName(GlobalConstants.AppNamespace)]
[assembly: ExportEffect(typeof(AndroidLongPressedEffect), "LongPressedEffect")]
[assembly: ExportEffect(typeof(EntryEffectAndroid), "EntryEffect")]
[assembly: Dependency(typeof(DBFilePath))]
[assembly: Dependency(typeof(DeviceId))]
[assembly: Dependency(typeof(AndroidDownloader))]
[assembly: Dependency(typeof(LocationSettings))]
[assembly: Dependency(typeof(StatusBar))]
[assembly: Dependency(typeof(Localise))]
[assembly: Dependency(typeof(Widget_White_Provider))]

namespace Mausam.Mobile.Droid
{
    /// <summary>
    /// Hosts the Forms app. SingleTop: a tapped notification reaches the running activity through
    /// OnNewIntent.
    /// </summary>
    [Activity(Label = "Mausam", Icon = "@drawable/icon", LaunchMode = LaunchMode.SingleTop)]
    public class MainActivity : FormsAppCompatActivity
    {
        public static MainActivity Instance { get; private set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Instance = this;
            Forms.Init(this, savedInstanceState);
            LoadApplication(new App());
            HandOnNotification(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            HandOnNotification(intent);
        }

        /// <summary>
        /// The answer of the turn-on-location dialog that LocationSettings.TurnOnGPS opened.
        /// </summary>
        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            if (requestCode == LocationSettings.LocationRequestCode)
            {
                LocationSettings.OnLocationAcceptResult?.Invoke(resultCode == Result.Ok);
            }
        }

        /// <summary>
        /// A push notification's "data" goes to the main page once the main loop has shown it.
        /// </summary>
        private void HandOnNotification(Intent intent)
        {
            if (intent != null && intent.GetBooleanExtra(GlobalConstants.Notification, false))
            {
                var data = intent.GetStringExtra("data");
                Device.BeginInvokeOnMainThread(() =>
                {
                    var detail = (Xamarin.Forms.Application.Current?.MainPage as MasterDetailPage)?.Detail as NavigationPage;
                    (detail?.CurrentPage?.BindingContext as MainPageViewModel)?.SetPushNoticationData(data);
                });
            }
        }
    }
}
