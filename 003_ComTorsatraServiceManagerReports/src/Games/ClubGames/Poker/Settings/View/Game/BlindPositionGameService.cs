using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game
{
    /// <summary>
    /// The blind positions a table group chooses from (small and big blinds, or a button blind),
    /// and the games that offer the choice: those of Texas Hold'em game type.
    /// </summary>
    internal class BlindPositionGameService
    {
        /// <summary>
        /// The server's dictionary of the blind positions.
        /// </summary>
        public const string BLIND_POSITIONS_DICTIONARY = "DYID_BLIND_POSITION";

        public BlindPositionGameService(IServer server)
        {
            var sessionData = SessionDataCache.Instance[server];
            BlindPositionTypes = sessionData.Constants.BlindPositionTypes;
            BlindPositionNames = AllDictionaries.Instance.GetDictionary(BLIND_POSITIONS_DICTIONARY, server);
            var texasHoldem = sessionData.Constants.ClubGameTypes.TexasHoldem;
            BlindPositionGameNames = sessionData.GamesConfig.PokerGamesDictionary.Values
                .Where(game => texasHoldem != null && texasHoldem.Equals(game.GameType))
                .Select(game => game.Name)
                .ToList();
        }

        public BLBlindPosition BlindPositionTypes { get; }

        public IDictionary<BLBaseGUID, string> BlindPositionNames { get; }

        public ICollection<string> BlindPositionGameNames { get; }
    }
}
