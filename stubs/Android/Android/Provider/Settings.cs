// Stand-in for Android.Provider.Settings: the phone's secure settings.
using Android.Content;
using Xamarin.Essentials;

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";

            /// <summary>
            /// The Android ID (DeviceState.AndroidId, that is ANDROID_ID) for "android_id"; other
            /// settings are unset.
            /// </summary>
            public static string GetString(ContentResolver resolver, string name)
            {
                return name == AndroidId ? DeviceState.AndroidId : null;
            }
        }
    }
}
