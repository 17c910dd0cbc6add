// Stand-in for Plugin.CurrentActivity: the activity on screen, which the phone keeps up to date.
using Android.App;

namespace Plugin.CurrentActivity
{
    public sealed class CrossCurrentActivity
    {
        private CrossCurrentActivity()
        {
        }

        public static CrossCurrentActivity Current { get; } = new CrossCurrentActivity();

        /// <summary>
        /// The activity last started and not finished.
        /// </summary>
        public Activity Activity { get; set; }
    }
}
