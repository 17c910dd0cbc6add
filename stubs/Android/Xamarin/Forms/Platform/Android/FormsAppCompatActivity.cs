// Stand-in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: the activity that hosts a
// Forms application.
using Android.App;
using Application = Xamarin.Forms.Application;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : Activity
    {
        private Application _application;
        private bool _started;
        private bool _paused;

        /// <summary>
        /// Makes the application current and puts it on this activity's screen; from then on every
        /// page it shows is rendered.
        /// </summary>
        protected void LoadApplication(Application application)
        {
            Application.Current = application;
            _application = application;
            Platform.Show(this);
        }

        protected internal override void OnStart()
        {
            base.OnStart();
            if (!_started)
            {
                _started = true;
                _application?.SendStart();
            }
        }

        protected internal override void OnPause()
        {
            base.OnPause();
            _paused = true;
            _application?.SendSleep();
        }

        protected internal override void OnResume()
        {
            base.OnResume();
            if (_paused)
            {
                _paused = false;
                _application?.SendResume();
            }
        }
    }
}
