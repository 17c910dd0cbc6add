// Stand-in for Java.Util.Locale: the phone's language.
using System.Globalization;

namespace Java.Util
{
    public sealed class Locale
    {
        private readonly string _name;

        private Locale(string name)
        {
            _name = name;
        }

        /// <summary>
        /// The phone's locale, that is the current culture (en_IN for en-IN).
        /// </summary>
        public static Locale Default
        {
            get { return new Locale(CultureInfo.CurrentCulture.Name.Replace('-', '_')); }
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
