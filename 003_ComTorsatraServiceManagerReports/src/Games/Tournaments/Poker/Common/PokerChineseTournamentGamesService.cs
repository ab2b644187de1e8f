using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Common
{
    /// <summary>
    /// The poker and Chinese poker games tournaments are played in.
    /// </summary>
    internal class PokerChineseTournamentGamesService
    {
        private readonly BLSessionData sessionData;

        public PokerChineseTournamentGamesService(IServer server)
        {
            sessionData = SessionDataCache.Instance[server];
        }

        /// <summary>
        /// The names of the games, by name; the same for every wallet, as the server's games are not
        /// tied to wallets.
        /// </summary>
        public IReadOnlyList<string> GetGameNamesList(IEnumerable<BLBaseGUID> walletIds)
        {
            var games = sessionData.GamesConfig?.PokerGameTypesDictionary;
            return games == null ? new List<string>() : games.Values.OrderBy(name => name).ToList();
        }
    }
}
