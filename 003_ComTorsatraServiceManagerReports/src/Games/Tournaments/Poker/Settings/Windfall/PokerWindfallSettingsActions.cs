using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall
{
    /// <summary>
    /// Row action of the windfall settings list: opens the selected setting for editing when the
    /// admin may and its status allows it, otherwise for viewing.
    /// </summary>
    internal class OpenPokerWindfallSettingsAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Open windfall settings";
        }

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo(PokerWindfallSettingsActionLogic.EDIT_PERMISSION, PokerWindfallSettingsActionLogic.VIEW_PERMISSION);
        }

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLPokerWindfallSettings)selectedObject;
            new PokerWindfallSettingsActionLogic(setting.Server).Open(setting.Guid, (BLBaseGUID)setting.Status.Selected);
        }
    }

    /// <summary>
    /// Tree action of the windfall settings list: opens a new windfall setting.
    /// </summary>
    internal class CreatePokerWindfallSettingsAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create windfall settings";
        }

        protected override string Permission => PokerWindfallSettingsActionLogic.CREATE_PERMISSION;

        protected override void Execute(IServer server)
        {
            new PokerWindfallSettingsActionLogic(server).Create();
        }
    }
}
