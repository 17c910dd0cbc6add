/*
 * Removes the native background of an entry when its EntryEffect asks for no border.
 */
using Android.Graphics.Drawables;
using Android.Runtime;
using Mausam.Mobile.Effects;
using System.Linq;
using Xamarin.Forms.Platform.Android;

namespace Mausam.Mobile.Droid.Effects
{
    public class EntryEffectAndroid : PlatformEffect
    {
        protected override void OnAttached()
        {
            // Only FormsEditText controls are changed. The effect is looked up among the element's
            // effects so that IsBorderLess can be read.
            if (Control is FormsEditText frmEdt)
            {
                var entryEffect = Element.Effects.FirstOrDefault(e => e is EntryEffect) as EntryEffect;
                if (entryEffect != null)
                {
                    if (entryEffect.IsBorderLess)
                    {
                        // The default EditText background draws the underline, so clearing it
                        // leaves the field borderless.
                        Control.Background = null;
                    }
                }
            }
        }
        protected override void OnDetached()
        {

        }
    }


}
