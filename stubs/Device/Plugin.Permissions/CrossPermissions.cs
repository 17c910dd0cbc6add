// Stand-in for Plugin.Permissions: the user's answer comes from DeviceState.PermissionsDenied.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;
using DeviceState = Xamarin.Essentials.DeviceState;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new PermissionsImplementation();

        private class PermissionsImplementation : IPermissions
        {
            /// <summary>
            /// Every permission gets this one status and never Unknown, while the plugin answers
            /// each permission separately.
            /// </summary>
            private static PermissionStatus Status => DeviceState.PermissionsDenied ? PermissionStatus.Denied : PermissionStatus.Granted;

            public Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission)
            {
                return Task.FromResult(Status);
            }

            /// <summary>Prompts for the permissions (none: no prompt) and returns the user's answer for each.</summary>
            public Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions)
            {
                PermissionStatus answer = Status;
                if (permissions.Length > 0)
                {
                    DeviceState.Show($"Permission prompt: {string.Join(", ", permissions)}: {answer}");
                }
                return Task.FromResult(permissions.Distinct().ToDictionary(p => p, p => answer));
            }
        }
    }
}
