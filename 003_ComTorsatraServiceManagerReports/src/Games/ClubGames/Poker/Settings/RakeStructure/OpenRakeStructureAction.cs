/*
 * Action that runs on a private tables setting, not on a rake structure row, and opens the rake
 * structure that setting points to in edit mode.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.PrivateTables;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure
{
    internal class OpenRakeStructureAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Open rake structure";
        }

        public override PermissionsInfo GetPermissions()
        {
            // Two permission names are passed: the view one and the edit one.
            return new PermissionsInfo("View poker rake structure", "Edit poker rake structure");
        }

        protected override bool CheckState(BLBase selectedObject)
        {
            var setting = (BLPokerPrivateTablesSetting) selectedObject;
            var rakeStructureId = setting.RakeStructureGuid;
            // Enabled only when the setting has a rake structure Guid that is neither null nor
            // empty, so Execute always has an id to open.
            return rakeStructureId != null && !rakeStructureId.IsEmpty;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLPokerPrivateTablesSetting)selectedObject;
            new RakeStructureActionLogic(setting.Server).Edit(setting.RakeStructureGuid);
        }
    }
}
