// Stand-in for Plugin.Multilingual: the app's culture is the thread cultures.
using System.Globalization;

namespace Plugin.Multilingual
{
    public static class CrossMultilingual
    {
        public static Multilingual Current { get; } = new Multilingual();
    }

    public class Multilingual
    {
        internal Multilingual()
        {
        }

        /// <summary>Setting it sets the current and the default thread cultures (UI and formatting).</summary>
        public CultureInfo CurrentCultureInfo
        {
            get => CultureInfo.CurrentUICulture;
            set
            {
                CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = value;
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = value;
            }
        }
    }
}
