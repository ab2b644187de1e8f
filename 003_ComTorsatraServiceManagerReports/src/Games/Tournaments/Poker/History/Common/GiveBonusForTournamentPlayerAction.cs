/*
 * Report action that gives a bonus to the players behind the selected tournament player rows,
 * using the existing GiveBonusAction and the named permission.
 */
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common
{
    class GiveBonusForTournamentPlayerAction : MultiSelectionReportAction
    {
        protected override string Permission => "Give player a bonus (Server Explorer)";

        public override string GetCaption()
        {
            return "Give a bonus";
        }

        /// <summary>
        /// Each selected row is cast to BLBaseTournamentPlayers, and a row of any other type makes
        /// Cast throw. The projection to Player is lazy, so the casts run only when GiveBonusAction
        /// enumerates the sequence.
        /// </summary>
        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            var players = selectedObjects
                .Cast<BLBaseTournamentPlayers>()
                .Select(player => player.Player);
            GiveBonusAction.Execute(players, server);
        }
    }
}
