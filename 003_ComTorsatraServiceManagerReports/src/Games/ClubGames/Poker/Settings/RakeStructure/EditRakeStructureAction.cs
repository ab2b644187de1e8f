/*
 * Action on one selected rake structure row that opens the structure window in edit mode, behind
 * the edit permission.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    internal class EditRakeStructureAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Edit rake structure";
        }

        protected override string Permission
        {
            get { return "Edit poker rake structure"; }
        }

        protected override void Execute(BLBase selectedObject)
        {
            // The selection must be a BLRakeStructureListItem, and its server and Guid drive the
            // edit, which loads the structure asynchronously.
            var rakeStructure = (BLRakeStructureListItem) selectedObject;
            new RakeStructureActionLogic(rakeStructure.Server).Edit(rakeStructure.Guid);
        }
    }
}
