/*
 * Opens the create-medal dialog from a grid selection. Only the selected row's Server is used, not
 * the row itself.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Reports.Base;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    class CreateMedalGridAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Create medal";
        }

        protected override string Permission => "Create medal";

        protected override void Execute(BLBase selectedObject)
        {
            new CreateMedalActionLogic(selectedObject.Server).Call();
        }
    }
}
