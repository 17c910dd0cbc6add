// Stand-in for AndroidX.Core.Content.ContextCompat: permission checks.
using Android.Content;
using Android.Content.PM;
using Xamarin.Essentials;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Denied when the user refuses permissions (DeviceState.PermissionsDenied), granted otherwise.
        /// </summary>
        public static int CheckSelfPermission(Context context, string permission)
        {
            return (int)(DeviceState.PermissionsDenied ? Permission.Denied : Permission.Granted);
        }
    }
}
