/*
 * Checks each requested permission, asks the platform only for those not yet granted in one
 * batched request, and reports whether every requested permission ended up granted or unknown.
 */
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Mausam.Mobile.GlobalHelpers
{
    public static class AppPermissions
    {
        public static async Task<bool> GetPermissions(List<Permission> permissions)
        {
            bool permissionsGranted = true;
            List<Permission> permissionsNeededList = new List<Permission>();

            try
            {
                foreach (var permission in permissions)
                {
                    if (await CrossPermissions.Current.CheckPermissionStatusAsync(permission) != PermissionStatus.Granted)
                    {
                        permissionsNeededList.Add(permission);
                    }
                }
            }
            catch (Exception ex)
            {
                // A failed status check is logged and ends the loop, so only the permissions
                // collected before the failure are requested.
                ErrorHelper.Write(ex);
            }

            // This call sits outside any try block, so a failing request reaches the caller. When
            // nothing is missing, an empty array is passed and the method returns true.
            var requestResults = await CrossPermissions.Current.RequestPermissionsAsync(permissionsNeededList.ToArray());

            try
            {
                foreach (var permission in permissionsNeededList)
                {
                    var status = PermissionStatus.Unknown;
                    if (requestResults.ContainsKey(permission))
                    {
                        status = requestResults[permission];
                    }

                    // Unknown counts as granted, and that includes a permission missing from the
                    // results. The first other status, such as Denied, makes the method return
                    // false.
                    if (status == PermissionStatus.Granted || status == PermissionStatus.Unknown)
                    {
                        permissionsGranted = true;
                    }
                    else
                    {
                        permissionsGranted = false;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                ErrorHelper.Write(ex);
            }

            return permissionsGranted;
        }
    }
}
