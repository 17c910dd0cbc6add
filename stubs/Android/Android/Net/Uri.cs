// Stand-in for Android.Net.Uri.
namespace Android.Net
{
    public sealed class Uri
    {
        private readonly string _text;

        private Uri(string text)
        {
            _text = text;
        }

        public static Uri FromFile(Java.IO.File file)
        {
            // The path goes in without percent-encoding, whereas Android's fromFile encodes it.
            return new Uri("file://" + file);
        }

        public static Uri Parse(string uriString)
        {
            return new Uri(uriString);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
