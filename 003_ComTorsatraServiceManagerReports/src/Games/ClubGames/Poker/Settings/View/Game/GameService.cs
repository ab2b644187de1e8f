using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game
{
    /// <summary>
    /// What the game parameters of a table group depend on, from the server's session data: the game
    /// types and options, the fixed limit games, the wallets, the Chinese poker variants and the
    /// documentation address.
    /// </summary>
    internal class GameService
    {
        /// <summary>
        /// The server's dictionaries of the Open Face Chinese poker fantasy and royalty kinds.
        /// </summary>
        public const string OFC_FANTASY_TYPES_DICTIONARY = "DYID_OFC_FANTASY_TYPE";

        public const string OFC_ROYALTY_TYPES_DICTIONARY = "DYID_OFC_ROYALTY_TYPE";

        public GameService(IServer server)
        {
            Server = server;
            var sessionData = SessionDataCache.Instance[server];
            var constants = sessionData.Constants;
            WebDocPageUrl = new WebDocPageUrl(server.Url);
            GamesConfigOptions = constants.GamesConfigOptions;
            ClubGameTypes = constants.ClubGameTypes;
            GetWalletTypeFunc = sessionData.GetWalletType;
            // Fixed limit games have no maximum buy-in and no cap.
            LimitGameNames = sessionData.GamesConfig.PokerGamesDictionary.Values
                .OfType<BLPokerGame>()
                .Where(game => constants.PokerGameTypes.Limit != null && constants.PokerGameTypes.Limit.Equals(game.PokerGameType))
                .Select(game => game.Name)
                .ToList();
            var royaltyTypes = AllDictionaries.Instance.GetDictionary(OFC_ROYALTY_TYPES_DICTIONARY, server);
            ChinesePokerGameParametersBean = new ChinesePokerGameParametersBean
            {
                ScoringTypes = constants.OfcScoringTypes,
                FantasyTypes = constants.OfcFantasyTypes,
                RoyaltyTypes = constants.OfcRoyaltyTypes,
                FantasyTypesDictionary = AllDictionaries.Instance.GetDictionary(OFC_FANTASY_TYPES_DICTIONARY, server),
                RoyaltyTypesDictionary = royaltyTypes,
                ScoringAvailable = true,
                // The royalties can be chosen only where the server offers more than one kind.
                RoyaltiesAvailable = royaltyTypes.Count > 1
            };
        }

        public IServer Server { get; }

        public WebDocPageUrl WebDocPageUrl { get; }

        public BLGamesConfigOptions GamesConfigOptions { get; }

        public BLClubGameTypes ClubGameTypes { get; }

        public ICollection<string> LimitGameNames { get; }

        public ChinesePokerGameParametersBean ChinesePokerGameParametersBean { get; }

        /// <summary>
        /// The ante a game that requires one starts with for the small blind: the small blind itself
        /// (a button blind table takes the big blind instead).
        /// </summary>
        public decimal CalcDefaultAnte(BLPokerGame game, decimal lowStake)
        {
            return lowStake;
        }

        /// <summary>
        /// The wallet type of a wallet id.
        /// </summary>
        public Func<BLBaseGUID, BLWalletType> GetWalletTypeFunc { get; }
    }
}
