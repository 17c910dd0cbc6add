// Stand-in for Android.Views.MotionEvent and ViewConfiguration: touches.
using Android.Content;

namespace Android.Views
{
    public sealed class MotionEvent
    {
        private MotionEvent(MotionEventActions action, float rawY)
        {
            Action = action;
            RawY = rawY;
        }

        public MotionEventActions Action { get; }

        /// <summary>
        /// The touch's height on the screen.
        /// </summary>
        public float RawY { get; }

        /// <summary>
        /// A touch at (x, y) on the screen.
        /// </summary>
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
        {
            return new MotionEvent(action, y);
        }
    }

    public enum MotionEventActions
    {
        Down = 0,
        Up = 1,
        Move = 2,
        Cancel = 3,
        Outside = 4,
        PointerDown = 5,
        PointerUp = 6,
        HoverMove = 7,
        Scroll = 8
    }

    public sealed class ViewConfiguration
    {
        private ViewConfiguration()
        {
        }

        /// <summary>
        /// How far a touch moves before it counts as a drag, in pixels (8 dp on the phone's screen).
        /// </summary>
        public int ScaledTouchSlop
        {
            get { return 21; }
        }

        public static ViewConfiguration Get(Context context)
        {
            return new ViewConfiguration();
        }
    }
}
