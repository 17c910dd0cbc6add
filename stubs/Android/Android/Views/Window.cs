// Stand-in for Android.Views.Window: an activity's or dialog's window.
using System;
using Android.Graphics;

namespace Android.Views
{
    /// <summary>
    /// Only records the flags, status bar colour and gravity; a real Android window applies them on
    /// screen.
    /// </summary>
    public class Window
    {
        public WindowManagerFlags Flags { get; private set; }

        public Color StatusBarColor { get; private set; }

        public GravityFlags Gravity { get; private set; }

        public void AddFlags(WindowManagerFlags flags)
        {
            Flags |= flags;
        }

        public void SetStatusBarColor(Color color)
        {
            StatusBarColor = color;
        }

        public void SetGravity(GravityFlags gravity)
        {
            Gravity = gravity;
        }
    }

    [Flags]
    public enum WindowManagerFlags
    {
        DrawsSystemBarBackgrounds = unchecked((int)0x80000000)
    }

    [Flags]
    public enum GravityFlags
    {
        Center = 17
    }
}
