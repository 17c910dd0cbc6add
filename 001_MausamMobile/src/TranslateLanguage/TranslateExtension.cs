using System;
using Mausam.Mobile.Translations;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Mausam.Mobile.TranslateLanguage
{
    /// <summary>
    /// Gives the text of a resource key in the app's current language (<see cref="AppResources.Culture"/>),
    /// or the key itself when no text has that name. XAML: <c>{localise:Translate Text=Key}</c> or
    /// <c>{localise:Translate Key}</c>. The text is read once, when the element is built.
    /// </summary>
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension<string>
    {
        public string Text { get; set; }

        public string ProvideValue(IServiceProvider serviceProvider)
        {
            if (string.IsNullOrEmpty(Text))
            {
                return string.Empty;
            }
            return AppResources.ResourceManager.GetString(Text, AppResources.Culture) ?? Text;
        }

        object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
        {
            return ProvideValue(serviceProvider);
        }
    }
}
