using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase.Permissions
{
    /// <summary>
    /// Checks the permissions of the admin logged in to one server, for view models that take the
    /// check as a service.
    /// </summary>
    public class AdminPermissionService
    {
        private readonly IServer server;

        public AdminPermissionService(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// True when the admin holds the permission.
        /// </summary>
        public bool CheckPermission(string permission)
        {
            return PermissionsUtils.Check(permission, server);
        }
    }
}
