using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// An action of a report's rows or of the report tree.
    /// </summary>
    public interface IAction
    {
        /// <summary>
        /// The text of the action's menu item.
        /// </summary>
        string GetCaption();

        /// <summary>
        /// The permissions that allow the action; any one of them does.
        /// </summary>
        PermissionsInfo GetPermissions();

        /// <summary>
        /// Whether the action is offered for these arguments; the permissions are checked apart.
        /// </summary>
        ActionState CheckActionState(ActionArgs args);

        /// <summary>
        /// Runs the action.
        /// </summary>
        void Call(ActionArgs args);
    }
}
