/*
 * Adds a server-tree action, guarded by the "Load pseudonyms" permission, that opens the pseudonym
 * import window through LoadPseudonymsActionLogic.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public class LoadPseudonymsAction : ServerTreeAction
    {
        public override string GetCaption()
            => "Load pseudonyms";

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Load pseudonyms");
        }

        protected override void Execute(IServer server)
        {
            // A new logic object, and so a new window, is created on each run.
            new LoadPseudonymsActionLogic(server).Call();
        }
    }
}
