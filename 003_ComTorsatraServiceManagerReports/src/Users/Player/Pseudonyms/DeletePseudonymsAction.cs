/*
 * Adds a multi-selection report action, guarded by the "Delete pseudonyms" permission, that turns
 * the selected rows into an id list and hands it to DeletePseudonymsActionLogic.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    public class DeletePseudonymsAction : MultiSelectionReportAction
    {
        public override string GetCaption()
            => "Delete selected pseudonyms";

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Delete pseudonyms");
        }

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            // Every selected object is cast to BLPseudonym, so a selection holding any other type
            // throws before any question is asked or anything is deleted.
            new DeletePseudonymsActionLogic(selectedObjects.Cast<BLPseudonym>().Select(pseudonym => pseudonym.Guid.GetBase()).ToList(), server).Call();
        }
    }
}
