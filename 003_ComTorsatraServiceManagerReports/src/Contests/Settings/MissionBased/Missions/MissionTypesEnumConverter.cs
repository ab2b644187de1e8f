/*
 * Maps each MissionType value to its server GUID from BLMissionTypes and hands the map to
 * GuidEnumConverter. Each mission subclass reports a MissionType. For example,
 * AccumulateWinningsMission reports AccumulateWinningsInCasinoGames, which this map pairs with
 * missionTypes.AccumulateWinningsInCasinoGames. The map holds 17 entries. Most entries pair
 * same-named members; ExchangeCompPoints, however, reads missionTypes.ExchangeCp.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions
{
    /// <summary>
    /// Holds no state of its own; every conversion comes from the dictionary passed to the base
    /// constructor.
    /// </summary>
    internal class MissionTypesEnumConverter : GuidEnumConverter<MissionType>
    {
        /// <summary>
        /// The collection initializer calls Add for each entry, so listing a MissionType twice
        /// throws ArgumentException when the converter is built. A MissionType left out gets no
        /// GUID in the map passed to the base. Two types sharing one GUID are not rejected here,
        /// because only keys must be unique.
        /// </summary>
        public MissionTypesEnumConverter(BLMissionTypes missionTypes)
            : base(
                new Dictionary<MissionType, BLBaseGUID>
                {
                    {
                        MissionType.EarnCompPoints,
                        missionTypes.EarnCompPoints
                    },
                    {
                        MissionType.PlayHands,
                        missionTypes.PlayHands
                    },
                    {
                        MissionType.PlayTournaments,
                        missionTypes.PlayTournaments
                    },
                    {
                        MissionType.KickPlayers,
                        missionTypes.KickPlayers
                    },
                    {
                        MissionType.GetSpecificCombination,
                        missionTypes.GetSpecificCombination
                    },
                    {
                        MissionType.ExchangeCompPoints,
                        missionTypes.ExchangeCp
                    },
                    {
                        MissionType.GenerateRake,
                        missionTypes.GenerateRake
                    },
                    {
                        MissionType.EnterLobby,
                        missionTypes.EnterLobby
                    },
                    {
                        MissionType.AccumulateWinningsInCasinoGames,
                        missionTypes.AccumulateWinningsInCasinoGames
                    },
                    {
                        MissionType.GetSpecificPrizeInSlotGames,
                        missionTypes.GetSpecificPrizeInSlotGames
                    },
                    {
                        MissionType.GetWinningStreakInCasinoGames,
                        missionTypes.GetWinningStreakInCasinoGames
                    },
                    {
                        MissionType.PlaceBetsInCasinoGames,
                        missionTypes.PlaceBetsInCasinoGames
                    },
                    {
                        MissionType.PlayRoundsInCasinoGames,
                        missionTypes.PlayRoundsInCasinoGames
                    },
                    {
                        MissionType.EarnCpLevel,
                        missionTypes.EarnCpLevel
                    },
                    {
                        MissionType.BluffAtCashTables,
                        missionTypes.BluffAtCashTables
                    },
                    {
                        MissionType.GoAllInAtCashTables,
                        missionTypes.GoAllInAtCashTables
                    },
                    {
                        MissionType.WinHandsAgainstCombination,
                        missionTypes.WinHandsAgainstCombination
                    }
                }
            )
        {
        }
    }
}
