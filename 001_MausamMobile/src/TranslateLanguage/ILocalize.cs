using System.Globalization;

namespace Mausam.Mobile.TranslateLanguage
{
    /// <summary>
    /// The platform's side of a language change, registered with the DependencyService.
    /// </summary>
    public interface ILocalize
    {
        /// <summary>
        /// Makes the culture the current one of the platform and its threads.
        /// </summary>
        void SetLocale(CultureInfo ci);

        /// <summary>
        /// The culture of a language code such as "hi-IN", or null when the code is not a known culture.
        /// </summary>
        CultureInfo GetCurrentCultureInfo(string Language);
    }
}
