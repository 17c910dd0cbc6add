// Stand-in for the Android.Widget views the head and the headless Forms platform use.
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;

namespace Android.Widget
{
    /// <summary>
    /// A short message over the screen, printed.
    /// </summary>
    public class Toast
    {
        private readonly string _text;

        private Toast(string text)
        {
            _text = text;
        }

        public static Toast MakeText(Context context, string text, ToastLength duration)
        {
            return new Toast(text);
        }

        public void Show()
        {
            Console.WriteLine("[Toast] " + _text);
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    /// <summary>
    /// A text box; its background draws the underline.
    /// </summary>
    public class EditText : View
    {
        public EditText(Context context) : base(context)
        {
            Background = new Drawable();
        }
    }

    public class ListView : ViewGroup
    {
        public ListView(Context context) : base(context)
        {
        }
    }
}
