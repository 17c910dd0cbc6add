/*
 * Replaces the Android renderer for every Xamarin.Forms ListView so that a list inside a scrolling
 * parent keeps vertical drags. On touch down it records the raw Y position. Once a move drifts
 * more than 5 pixels from that point, it asks the parent to stop intercepting, and it lifts that
 * request on touch up. The base result is still returned, so the list's own interception is
 * unchanged.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using Mausam.Mobile.Droid.Renderers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ListView), typeof(CustomListViewRenderer))]
namespace Mausam.Mobile.Droid.Renderers
{
    public class CustomListViewRenderer : ListViewRenderer
    {
        int mSlop = 0;
        private float mDownY;

        public CustomListViewRenderer(Context context) : base(context)
        {
            mSlop = ViewConfiguration.Get(context).ScaledTouchSlop;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            switch (ev.Action)
            {
                case MotionEventActions.Down:
                    // Kept in a field because later Move events compare against it. RawY is
                    // screen-relative, so movement of the list itself does not shift the
                    // reference.
                    mDownY = ev.RawY;
                    break;

                case MotionEventActions.Up:
                    Parent.RequestDisallowInterceptTouchEvent(false);
                    break;

                case MotionEventActions.Move:
                    // For example, Down at 400 and Move at 406 differ by 6, which is more than 5,
                    // so the parent stops intercepting. The threshold is in raw pixels.
                    if (Math.Abs(ev.RawY - mDownY) > 5)
                        Parent.RequestDisallowInterceptTouchEvent(true);
                    break;

                case MotionEventActions.Cancel:
                    break;

                case MotionEventActions.Outside:
                    break;

                case MotionEventActions.Scroll:
                    break;

                case MotionEventActions.HoverMove:
                    break;

                case MotionEventActions.PointerDown:
                    break;

                case MotionEventActions.PointerUp:
                    break;
            }

            return base.OnInterceptTouchEvent(ev);

        }
    }
}
