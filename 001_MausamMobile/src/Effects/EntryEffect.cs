using Xamarin.Forms;
using static Mausam.Mobile.GlobalHelpers.EnumHelpers;

namespace Mausam.Mobile.Effects
{
    /// <summary>
    /// Entry effect to change Cursor color in  in iOS.
    /// </summary>
    public class EntryEffect : RoutingEffect
    {
        /// <summary>
        /// The effect resolves by the group-qualified name
        /// "Mausam.Mobile.Effects.&lt;EntryEffectName&gt;". The platform side must register the
        /// same group and name, or the effect does nothing.
        /// </summary>
        public EntryEffect() : base($"{Mausam.Mobile.GlobalHelpers.GlobalConstants.AppNamespace}.{Mausam.Mobile.GlobalHelpers.GlobalConstants.EntryEffectName}")
        {
        }

        /// <summary>
        /// Plain CLR property, not bindable, so changing it raises no notification.
        /// </summary>
        public bool CursorColor { get; set; }

        /// <summary>
        /// Horizontal Alignment of Entry. 
        /// </summary>
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(
                                                                                    "HorizontalTextAlignment",
                                                                                    typeof(TextAlignment),
                                                                                    typeof(EntryEffect),
                                                                                    defaultValue: TextAlignment.Start);

        /// <summary>
        /// Getter for Horizontal Alignment.
        /// </summary>
        /// <param name="view">View.</param>
        /// <returns></returns>
        public static TextAlignment GetHorizontalTextAlignment(BindableObject view)
        {
            // The cast assumes a TextAlignment is stored. With no value set, this returns the
            // default, TextAlignment.Start.
            return (TextAlignment)view.GetValue(HorizontalTextAlignmentProperty);
        }

        /// <summary>
        /// Setter for Horizontal Alignment.
        /// </summary>
        /// <param name="view">View.</param>
        /// <param name="value">alignment.</param>
        public static void SetHorizontalTextAlignment(BindableObject view, TextAlignment value)
        {
            view.SetValue(HorizontalTextAlignmentProperty, value);
        }

        /// <summary>
        /// Plain CLR property, like CursorColor.
        /// </summary>
        public bool IsBorderLess { get; set; }
    }
}
