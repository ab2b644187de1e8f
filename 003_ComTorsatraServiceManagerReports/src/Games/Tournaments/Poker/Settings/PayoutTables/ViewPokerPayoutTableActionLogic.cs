/*
 * Opens a payout table for viewing by handing the work to the shared poker payout table action
 * logic.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables
{
    /// <summary>
    /// Opens one payout table read-only in the payout structures window.
    /// </summary>
    internal class ViewPokerPayoutTableActionLogic
    {
        private readonly IServer server;

        public ViewPokerPayoutTableActionLogic(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Builds a new PokerPayoutTableActionLogic on every call and keeps nothing between calls.
        /// </summary>
        public void Call(PayoutStructureType payoutStructureType, BLBaseGUID payoutStructureId)
        {
            new PokerPayoutTableActionLogic(server).View(payoutStructureType, payoutStructureId);
        }
    }
}
