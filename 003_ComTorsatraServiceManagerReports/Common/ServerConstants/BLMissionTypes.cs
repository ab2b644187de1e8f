/*
 * Holds the ids of the seventeen mission types. The constructor reads each one from its own
 * transport field with GetBaseGUID and stores it in a get-only property, so the set is fixed once
 * built. BLConstants creates it from its missionTypes field, and
 * BLPlayTournamentsMissionPlayerMust holds the finishing rules for the PlayTournaments kind.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the mission types of the mission-based contests.
    /// </summary>
    public class BLMissionTypes
    {
        /// <summary>
        /// Accepts a null transport. In that case no field is read and all seventeen ids remain
        /// null.
        /// </summary>
        public BLMissionTypes(TMissionTypes transport)
        {
            // The assignments read separate fields and share nothing, so their order does not
            // matter, and adding a mission type means one new line plus one new property.
            EarnCompPoints = transport?.earnCompPoints.GetBaseGUID();
            PlayHands = transport?.playHands.GetBaseGUID();
            PlayTournaments = transport?.playTournaments.GetBaseGUID();
            KickPlayers = transport?.kickPlayers.GetBaseGUID();
            GetSpecificCombination = transport?.getSpecificCombination.GetBaseGUID();
            ExchangeCp = transport?.exchangeCp.GetBaseGUID();
            GenerateRake = transport?.generateRake.GetBaseGUID();
            EnterLobby = transport?.enterLobby.GetBaseGUID();
            AccumulateWinningsInCasinoGames = transport?.accumulateWinningsInCasinoGames.GetBaseGUID();
            GetSpecificPrizeInSlotGames = transport?.getSpecificPrizeInSlotGames.GetBaseGUID();
            GetWinningStreakInCasinoGames = transport?.getWinningStreakInCasinoGames.GetBaseGUID();
            PlaceBetsInCasinoGames = transport?.placeBetsInCasinoGames.GetBaseGUID();
            PlayRoundsInCasinoGames = transport?.playRoundsInCasinoGames.GetBaseGUID();
            EarnCpLevel = transport?.earnCpLevel.GetBaseGUID();
            BluffAtCashTables = transport?.bluffAtCashTables.GetBaseGUID();
            GoAllInAtCashTables = transport?.goAllInAtCashTables.GetBaseGUID();
            // This is the last of the seventeen reads. Each id is written only here, since the
            // properties have no setters.
            WinHandsAgainstCombination = transport?.winHandsAgainstCombination.GetBaseGUID();
        }

        /// <summary>
        /// Compare a mission's type id against these properties. When the session brought no
        /// transport, every one of them is null.
        /// </summary>
        public BLBaseGUID EarnCompPoints { get; }

        public BLBaseGUID PlayHands { get; }

        public BLBaseGUID PlayTournaments { get; }

        public BLBaseGUID KickPlayers { get; }

        public BLBaseGUID GetSpecificCombination { get; }

        public BLBaseGUID ExchangeCp { get; }

        public BLBaseGUID GenerateRake { get; }

        public BLBaseGUID EnterLobby { get; }

        public BLBaseGUID AccumulateWinningsInCasinoGames { get; }

        public BLBaseGUID GetSpecificPrizeInSlotGames { get; }

        public BLBaseGUID GetWinningStreakInCasinoGames { get; }

        public BLBaseGUID PlaceBetsInCasinoGames { get; }

        public BLBaseGUID PlayRoundsInCasinoGames { get; }

        public BLBaseGUID EarnCpLevel { get; }

        public BLBaseGUID BluffAtCashTables { get; }

        public BLBaseGUID GoAllInAtCashTables { get; }

        public BLBaseGUID WinHandsAgainstCombination { get; }
    }
}
