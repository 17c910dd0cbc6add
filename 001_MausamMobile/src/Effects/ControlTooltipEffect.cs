using Mausam.Mobile.GlobalHelpers;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Mausam.Mobile.Effects
{
    /// <summary>
    /// Home Screen location label tool tip effect.
    /// </summary>
    internal class ControlTooltipEffect : RoutingEffect
    {
        /// <summary>
        /// Resolves to the platform effect registered under
        /// "Mausam.Mobile.Effects.&lt;ToolTipEffectName&gt;".
        /// </summary>
        public ControlTooltipEffect() : base($"{GlobalConstants.AppNamespace}.{GlobalConstants.ToolTipEffectName}")
        {
        }
    }
}
