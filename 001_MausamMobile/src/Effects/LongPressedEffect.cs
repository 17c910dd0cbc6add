using System.Windows.Input;
using Mausam.Mobile.GlobalHelpers;
using Xamarin.Forms;

namespace Mausam.Mobile.Effects
{
    /// <summary>
    /// Long press (and tap) effect: the platform effect registered as
    /// "&lt;AppNamespace&gt;.&lt;EffectName&gt;" runs the attached <see cref="CommandProperty"/> with
    /// the attached <see cref="CommandParameterProperty"/>.
    /// </summary>
    public class LongPressedEffect : RoutingEffect
    {
        public LongPressedEffect() : base($"{GlobalConstants.AppNamespace}.{GlobalConstants.EffectName}")
        {
        }

        /// <summary>
        /// The command run on a long press.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(LongPressedEffect), null);

        public static ICommand GetCommand(BindableObject view)
        {
            return (ICommand)view.GetValue(CommandProperty);
        }

        public static void SetCommand(BindableObject view, ICommand value)
        {
            view.SetValue(CommandProperty, value);
        }

        /// <summary>
        /// The parameter handed to the command.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.CreateAttached("CommandParameter", typeof(object), typeof(LongPressedEffect), null);

        public static object GetCommandParameter(BindableObject view)
        {
            return view.GetValue(CommandParameterProperty);
        }

        public static void SetCommandParameter(BindableObject view, object value)
        {
            view.SetValue(CommandParameterProperty, value);
        }
    }
}
