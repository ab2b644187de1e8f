using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// Row action of the Sit'n'Go settings list: opens the selected setting for editing when the
    /// admin may and its status allows it, otherwise for viewing.
    /// </summary>
    internal class OpenSitNGoSettingAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Open Sit'n'Go setting";
        }

        public override PermissionsInfo GetPermissions()
        {
            return new PermissionsInfo("Edit tournament setting", "View tournament setting");
        }

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLBaseTournamentSettingReport)selectedObject;
            new OpenTournamentSettingActionLogic(setting.Server, TourneyTypes.SitAndGo).Call(setting);
        }
    }

    /// <summary>
    /// Row action of the Sit'n'Go settings list: opens a copy of the selected setting, saved as a new
    /// one.
    /// </summary>
    internal class CloneSitNGoSettingAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Clone Sit'n'Go setting";
        }

        protected override string Permission => "Create tournament setting";

        protected override void Execute(BLBase selectedObject)
        {
            var setting = (BLBaseTournamentSettingReport)selectedObject;
            new TournamentSettingActionLogic(setting.Server, TourneyTypes.SitAndGo).Clone(setting.Guid);
        }
    }

    /// <summary>
    /// Tree action of the Sit'n'Go settings list: opens an empty Sit'n'Go setting editor.
    /// </summary>
    internal class CreateSitNGoSettingAction : ServerTreeAction
    {
        public override string GetCaption()
        {
            return "Create Sit'n'Go setting";
        }

        protected override string Permission => "Create tournament setting";

        protected override void Execute(IServer server)
        {
            new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo).Create();
        }
    }
}
