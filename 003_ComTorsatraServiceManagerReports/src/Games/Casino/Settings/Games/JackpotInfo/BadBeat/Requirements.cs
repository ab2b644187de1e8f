/*
 * Holds the eligibility requirements of a bad beat jackpot: game type, minimum active players,
 * minimum rake, minimum hand combination and the full-house pocket card flag.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    public class Requirements
    {
        public const int MinActivePlayersMinValue = 2;
        public const int MinActivePlayersMaxValue = 10;

        /// <summary>
        /// Builds defaults for a new jackpot. A null game type falls back to TexasHoldem from the
        /// session constants, MinRake stays 0 and the pocket card flag stays false. The minimum
        /// combination is the first key that the game type's config enumerates. A game type missing
        /// from the dictionary throws KeyNotFoundException, and one with no combinations throws
        /// InvalidOperationException.
        /// </summary>
        public Requirements(BLBaseGUID gameTypeId, IReadOnlyDictionary<BLBaseGUID, BadBeatMinCombinationConfig> minCombinationsConfig, SessionContext context)
        {
            GameTypeId = gameTypeId ?? context.Constants.ClubGameTypes.TexasHoldem;
            // The default is the smallest allowed count.
            MinActivePlayers = MinActivePlayersMinValue;
            MinCombinationId = minCombinationsConfig[GameTypeId].Combinations.Keys.First();
        }

        public Requirements(BLBaseGUID gameTypeId, int minActivePlayers, decimal minRake, BLBaseGUID minCombinationId, bool pocketCardsInTop3OfFullHouse)
        {
            // Players must be from 2 to 10 inclusive; for example 1 or 11 throws. Rake may be any
            // value from 0 up.
            if (minActivePlayers < MinActivePlayersMinValue || minActivePlayers > MinActivePlayersMaxValue)
                throw new ArgumentOutOfRangeException(nameof(minActivePlayers), $"Min active players must be between {MinActivePlayersMinValue} and {MinActivePlayersMaxValue}");
            if (minRake < 0)
                throw new ArgumentOutOfRangeException(nameof(minRake), "Min rake must be greater than or equal to 0");

            GameTypeId = gameTypeId ?? throw new ArgumentNullException(nameof(gameTypeId));
            MinActivePlayers = minActivePlayers;
            MinRake = minRake;
            MinCombinationId = minCombinationId ?? throw new ArgumentNullException(nameof(minCombinationId));
            PocketCardsInTop3ofFullHouse = pocketCardsInTop3OfFullHouse;
        }

        public BLBaseGUID GameTypeId { get; }
        public int MinActivePlayers { get; }
        public decimal MinRake { get; }
        public BLBaseGUID MinCombinationId { get; }
        public bool PocketCardsInTop3ofFullHouse { get; }
    }
}
