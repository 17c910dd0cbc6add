/*
 * Android side of the long-press effect. It hooks tap and long-press listeners on the native view
 * and runs the command attached to the Forms element. Both gestures run the same command with the
 * same parameter, and GlobalConstants.IsSingleClick, set just before, records which gesture fired.
 * _attached keeps OnAttached and OnDetached from subscribing or unsubscribing twice.
 */
using Android.Views;
using System;
using Mausam.Mobile.Effects;
using Mausam.Mobile.GlobalHelpers;
using Xamarin.Forms.Platform.Android;

namespace Mausam.Mobile.Droid.Effects
{
    public class AndroidLongPressedEffect : PlatformEffect
    {
        private bool _attached;
        protected override void OnAttached()
        {
            if (!_attached)
            {
                if (Control != null)
                {
                    Control.LongClickable = true;
                    Control.Click += Control_Click;
                    Control.LongClick += Control_LongClick;
                }
                else
                {
                    // Without a native control, the container gets only the long press; taps are
                    // not hooked there.
                    Container.LongClickable = true;
                    Container.LongClick += Control_LongClick;
                }

                _attached = true;
            }
        }

        private void Control_Click(object sender, EventArgs e)
        {
            // Set before Execute so that the flag already matches this gesture when the command
            // runs.
            GlobalConstants.IsSingleClick = true;
            Console.WriteLine(GlobalConstants.LongClickEffect);
            var command = LongPressedEffect.GetCommand(Element);
            command?.Execute(LongPressedEffect.GetCommandParameter(Element));

        }

        private void Control_LongClick(object sender, View.LongClickEventArgs e)
        {
            GlobalConstants.IsSingleClick = false;
            Console.WriteLine(GlobalConstants.LongClickEffect);
            var command = LongPressedEffect.GetCommand(Element);
            command?.Execute(LongPressedEffect.GetCommandParameter(Element));
        }

        protected override void OnDetached()
        {
            if (_attached)
            {
                if (Control != null)
                {
                    Control.LongClickable = true;
                    Control.Click -= Control_Click;
                    Control.LongClick -= Control_LongClick;
                }
                else
                {
                    Container.LongClickable = true;
                    Container.LongClick -= Control_LongClick;
                }

                _attached = false;
            }
        }
    }
}
