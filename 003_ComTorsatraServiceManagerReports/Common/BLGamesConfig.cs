using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// The server's game configuration: the game types it runs, by id with their names.
    /// </summary>
    public class BLGamesConfig
    {
        public BLGamesConfig(TGamesConfig transport)
        {
            PokerGameTypesDictionary = (transport?.pokerGameTypes ?? new TEntityItem[0])
                .ToDictionary(item => item.guid.GetBaseGUID(), item => item.name);
            BbjGameTypes = (transport?.bbjGameTypes ?? new TEntityItem[0])
                .ToDictionary(item => item.guid.GetBaseGUID(), item => item.name);
            CasinoGamesDictionary = (transport?.casinoGames ?? new TCasinoGame[0])
                .ToDictionary(game => game.name, game => new BLCasinoGame(game.name, game.wallet.GetBaseGUID()));
            GamesDictionary = (transport?.clubGames ?? new TClubGame[0])
                .ToDictionary(game => game.name, CreateClubGame);
            PokerGamesDictionary = GamesDictionary.Where(pair => pair.Value.GameMetaType == GameMetaType.Poker)
                .ToDictionary(pair => pair.Key, pair => pair.Value);
        }

        /// <summary>
        /// The poker game types' names by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> PokerGameTypesDictionary { get; }

        /// <summary>
        /// The names of the poker game types a bad-beat jackpot can be kept for, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> BbjGameTypes { get; }

        /// <summary>
        /// The casino games by name.
        /// </summary>
        public IReadOnlyDictionary<string, BLCasinoGame> CasinoGamesDictionary { get; }

        /// <summary>
        /// The club games (poker and Chinese poker) by name.
        /// </summary>
        public IDictionary<string, BLBaseGame> GamesDictionary { get; }

        /// <summary>
        /// The poker games by name.
        /// </summary>
        public IDictionary<string, BLBaseGame> PokerGamesDictionary { get; }

        private static BLBaseGame CreateClubGame(TClubGame game)
        {
            var metaType = (GameMetaType)System.Enum.Parse(typeof(GameMetaType), game.metaType, true);
            if (metaType == GameMetaType.Poker)
            {
                return new BLPokerGame(game.name, game.caption, game.gameType.GetBaseGUID(), game.wallet.GetBaseGUID(), game.minSeats, game.maxSeats,
                    game.pokerGameType.GetBaseGUID(), (game.options ?? new TGuid[0]).Select(option => option.GetBaseGUID()).ToList());
            }

            return new BLBaseClubGame(game.name, game.caption, game.gameType.GetBaseGUID(), metaType, game.wallet.GetBaseGUID(), game.minSeats, game.maxSeats);
        }
    }
}
