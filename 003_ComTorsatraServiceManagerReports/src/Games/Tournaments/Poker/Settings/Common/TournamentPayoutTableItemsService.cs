using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// The payout tables the poker tournament editors offer, from the server's poker payout tables.
    /// </summary>
    internal class TournamentPayoutTableItemsService : BaseTournamentPayoutTableItemsService
    {
        public TournamentPayoutTableItemsService(IServer server)
        {
            payoutTableRepository = new PokerPayoutTableRepository(server);
        }
    }
}
