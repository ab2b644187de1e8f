/*
 * Action on one selected rake structure row that opens its window in view mode, behind the view
 * permission.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    internal class ViewRakeStructureAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "View rake structure";
        }

        protected override string Permission
        {
            get { return "View poker rake structure"; }
        }

        protected override void Execute(BLBase selectedObject)
        {
            // The selection must be a BLRakeStructureListItem, and its server and Guid are passed
            // to RakeStructureActionLogic.View.
            var rakeStructure = (BLRakeStructureListItem)selectedObject;
            new RakeStructureActionLogic(rakeStructure.Server).View(rakeStructure.Guid);
        }
    }
}
