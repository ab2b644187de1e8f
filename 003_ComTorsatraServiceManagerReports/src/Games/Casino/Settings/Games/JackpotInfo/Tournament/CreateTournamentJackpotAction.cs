/*
 * A menu action that opens the tournament jackpot creation window when the user holds the create
 * permission. It builds a fresh TournamentJackpotService for the chosen server and calls Create
 * with no save callback.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;

internal class CreateTournamentJackpotAction : ServerTreeAction
{
    public override string GetCaption()
    {
        return Resources.CREATE_TOURNAMENT_JACKPOT;
    }

    protected override string Permission => TournamentJackpotService.CreatePermission;

    protected override void Execute(IServer server)
    {
        var service = new TournamentJackpotService(server);
        service.Create();
    }
}
