using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;

namespace Com.Torsatra.ServiceManager.ReportsBase.Permissions
{
    /// <summary>
    /// Checks permissions against those the server granted the administrator logged in to it.
    /// </summary>
    public static class PermissionsUtils
    {
        public static bool Check(string permission, IServer server)
        {
            return Check(new PermissionsInfo(permission), server);
        }

        /// <summary>
        /// True when nothing is required or the administrator has any of the permissions. The server
        /// must be a ServerConnect; any other IServer throws InvalidCastException.
        /// </summary>
        public static bool Check(PermissionsInfo permissions, IServer server)
        {
            if (permissions == null || permissions.Names.Count == 0)
            {
                return true;
            }

            BLAdminLogin admin = ((ServerConnect)server)?.Admin;
            return admin != null && permissions.Names.Any(name => admin.Permissions.Contains(name));
        }
    }
}
