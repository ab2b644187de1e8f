using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments
{
    /// <summary>
    /// Row action of the live tournaments list: opens the selected setting for editing when the
    /// admin may and its status allows it, otherwise for viewing.
    /// </summary>
    internal class OpenLiveTournamentSettingAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Open live tournament";
        }

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Edit tournament setting", "View tournament setting");
        }

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLLiveTournament)selectedObject;
            new OpenLiveTournamentSettingActionLogic(setting.Server).Call(setting);
        }
    }

    /// <summary>
    /// Row action of the live tournaments list: opens a copy of the selected setting, saved as a new
    /// one.
    /// </summary>
    internal class CloneLiveTournamentSettingAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Clone live tournament";
        }

        protected override string Permission => "Create tournament setting";

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLLiveTournament)selectedObject;
            new LiveTournamentSettingActionLogic(setting.Server).Clone(setting.Guid);
        }
    }

    /// <summary>
    /// Tree action of the live tournaments list: opens an empty live tournament editor.
    /// </summary>
    internal class CreateLiveTournamentSettingAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create live tournament";
        }

        protected override string Permission => "Create tournament setting";

        protected override void Execute(IServer server)
        {
            new LiveTournamentSettingActionLogic(server).Create();
        }
    }
}
