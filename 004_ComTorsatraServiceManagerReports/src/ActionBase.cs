using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The base of the actions: a caption, the permission that allows it, the state it has for the
    /// arguments, and what it does.
    /// </summary>
    public abstract class ActionBase : IAction
    {
        public abstract string GetCaption();

        /// <summary>
        /// The one permission that allows the action; null for an action that needs none.
        /// </summary>
        protected virtual string Permission => null;

        /// <summary>
        /// By default the action's one Permission.
        /// </summary>
        public virtual PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo(Permission);
        }

        /// <summary>
        /// By default an action is enabled; the subclasses narrow this by the selection.
        /// </summary>
        public virtual ActionState CheckActionState(ActionArgs args)
        {
            return ActionState.Normal;
        }

        public void Call(ActionArgs args)
        {
            Execute(args);
        }

        protected abstract void Execute(ActionArgs args);

        /// <summary>
        /// True when any of the objects is deleted on the server.
        /// </summary>
        public static bool IsDeletedInList(IEnumerable<BLBase> objects)
        {
            return objects.Any(obj => obj.StatusState == ObjectStatus.Deleted);
        }
    }
}
