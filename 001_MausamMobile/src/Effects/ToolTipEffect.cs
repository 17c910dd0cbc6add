/*
 * Lets a view turn a tooltip effect on or off through one attached bool: each change of HasTooltip
 * adds or removes a ControlTooltipEffect in the view's Effects list.
 */
using System.Linq;
using Xamarin.Forms;

namespace Mausam.Mobile.Effects
{
    /// <summary>
    /// Attached tooltip switch: setting <see cref="HasTooltipProperty"/> to true adds a
    /// <see cref="ControlTooltipEffect"/> to the view, setting it to false removes it again.
    /// </summary>
    public static class ToolTipEffect
    {
        /// <summary>
        /// The default is false, so a view has no tooltip effect until the property is set to true.
        /// </summary>
        public static readonly BindableProperty HasTooltipProperty =
            BindableProperty.CreateAttached("HasTooltip", typeof(bool), typeof(ToolTipEffect), false,
                propertyChanged: OnHasTooltipChanged);

        public static bool GetHasTooltip(BindableObject view)
        {
            return (bool)view.GetValue(HasTooltipProperty);
        }

        public static void SetHasTooltip(BindableObject view, bool value)
        {
            view.SetValue(HasTooltipProperty, value);
        }

        private static void OnHasTooltipChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only a View has an Effects list, so any other bindable is ignored.
            if (!(bindable is View view))
            {
                return;
            }

            // Looking up an existing instance means a repeated true never adds a second one, and
            // false removes only the one present.
            var effect = view.Effects.FirstOrDefault(e => e is ControlTooltipEffect);
            if ((bool)newValue && effect == null)
            {
                view.Effects.Add(new ControlTooltipEffect());
            }
            else if (!(bool)newValue && effect != null)
            {
                view.Effects.Remove(effect);
            }
        }
    }
}
