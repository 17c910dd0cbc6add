// Stand-in for Plugin.Permissions' abstractions.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Permissions.Abstractions
{
    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync(Permission permission);

        Task<Dictionary<Permission, PermissionStatus>> RequestPermissionsAsync(params Permission[] permissions);
    }

    public enum Permission
    {
        Storage
    }

    /// <summary>
    /// Lacks the plugin's Disabled and Restricted statuses.
    /// </summary>
    public enum PermissionStatus
    {
        Denied,
        Granted,
        Unknown
    }
}
