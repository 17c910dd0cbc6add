// Stand-in for Android.OS.Build: the phone's Android version.
namespace Android.OS
{
    public static class Build
    {
        public static class VERSION
        {
            /// <summary>
            /// The phone's API level: Android 11.
            /// </summary>
            public static BuildVersionCodes SdkInt { get; } = BuildVersionCodes.R;
        }
    }

    public enum BuildVersionCodes
    {
        O = 26,
        R = 30
    }
}
