// Stand-in for Android.App.Activity: a screen of the app, driven through its lifecycle by the phone.
using Android.Content;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Activity : Context
    {
        /// <summary>
        /// The intent that started the activity.
        /// </summary>
        public Intent Intent { get; set; }

        public Window Window { get; } = new Window();

        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Closes the activity; the one beneath becomes the top of the task.
        /// </summary>
        public void Finish()
        {
            IsFinishing = true;
            Application.Remove(this);
        }

        protected internal virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        protected internal virtual void OnStart()
        {
        }

        protected internal virtual void OnResume()
        {
        }

        protected internal virtual void OnPause()
        {
        }

        /// <summary>
        /// A single-top activity already on top gets the new intent here instead of a new instance.
        /// </summary>
        protected internal virtual void OnNewIntent(Intent intent)
        {
        }

        protected internal virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }
    }

    public enum Result
    {
        Ok = -1,
        Canceled = 0
    }
}
