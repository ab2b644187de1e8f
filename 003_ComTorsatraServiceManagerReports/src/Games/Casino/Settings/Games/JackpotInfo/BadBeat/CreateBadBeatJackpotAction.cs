/*
 * Adds a server tree action that opens the blank bad beat jackpot create window, gated by the same
 * permission text the service uses for CreateEnabled.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    internal class CreateBadBeatJackpotAction : ServerTreeAction
    {
        public override string GetCaption() => "Create bad beat jackpot";

        protected override string Permission => BadBeatJackpotService.CreatePermission;

        protected override void Execute(IServer server)
        {
            new BadBeatJackpotService(server).Create();
        }
    }
}
