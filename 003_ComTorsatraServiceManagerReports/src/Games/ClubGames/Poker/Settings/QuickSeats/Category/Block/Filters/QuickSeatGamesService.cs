using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.Filters
{
    /// <summary>
    /// Gives the games service of a kind of quick seat block; only the list and wizard blocks offer
    /// games.
    /// </summary>
    internal class QuickSeatGamesServicesFactory
    {
        private readonly IServer server;

        public QuickSeatGamesServicesFactory(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// The poker games service for a list or wizard block; other kinds have no games and throw.
        /// </summary>
        public QuickSeatGamesService GetGameService(QuickSeatBlockType blockType)
        {
            if (!QuickSeatBlockTypes.IsListType(blockType) && !QuickSeatBlockTypes.IsWizardType(blockType))
            {
                throw new ArgumentOutOfRangeException(nameof(blockType), blockType, null);
            }

            return new QuickSeatGamesService(SessionDataCache.Instance[server].GamesConfig.PokerGamesDictionary);
        }
    }

    /// <summary>
    /// The games a quick seat block offers, out of the server's poker games.
    /// </summary>
    internal class QuickSeatGamesService
    {
        private readonly IDictionary<string, BLBaseGame> games;

        public QuickSeatGamesService(IDictionary<string, BLBaseGame> games)
        {
            this.games = games;
        }

        /// <summary>
        /// The games with the names that the server's games config knows, by caption; unknown names
        /// are left out.
        /// </summary>
        public IReadOnlyList<BLBaseGame> GetSortedGames(IEnumerable<string> gameNames)
        {
            return (gameNames ?? new string[0])
                .Where(name => name != null && games.ContainsKey(name))
                .Select(name => games[name])
                .OrderBy(game => game.Caption)
                .ToList();
        }

        /// <summary>
        /// The included and the excluded attribute names, each sorted; null for a side with none.
        /// </summary>
        public (IReadOnlyList<string> includeAttributes, IReadOnlyList<string> excludeAttributes) SplitGameAttributes(IReadOnlyDictionary<string, bool> attributes)
        {
            IReadOnlyList<string> Side(bool include)
            {
                var names = attributes.Where(pair => pair.Value == include).Select(pair => pair.Key).OrderBy(name => name).ToList();
                return names.Count == 0 ? null : names;
            }

            return (Side(true), Side(false));
        }
    }
}
