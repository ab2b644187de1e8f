/*
 * Turns the contest's mission-based parameters to and from the server's TMissionBasedParameters,
 * passing each mission through the converter for its type. On the way in, a
 * MissionTypesEnumConverter built from the server's cached constants turns each mission's type id
 * into a MissionType before the converter is chosen. On the way out, the mission's own MissionType
 * chooses it. Both directions keep the missions' order and the hide-leaderboard flag.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.AccumulateWinnings.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.GetWinningStreak.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport
{
    /// <summary>
    /// Converts the parameters of a mission-based contest, each mission by the converter of its
    /// type (the server names a mission's type by its id). The types without a converter are
    /// refused.
    /// </summary>
    internal static class MissionBasedParametersTransportConverter
    {
        public static MissionBasedContestSettingParameters Create(this TMissionBasedParameters transport, IServer server)
        {
            // Built on every call from the mission type ids in the server's cached constants.
            var missionTypes = new MissionTypesEnumConverter(SessionDataCache.Instance[server].Constants.MissionTypes);
            // A null mission array from the server becomes an empty list. A mission whose type has
            // no converter case throws, and that stops the whole conversion.
            var missions = (transport.missions ?? new TBaseMission[0])
                .Select(mission => GetConverter(missionTypes.CreateEnum(mission.missionType)).Create(mission, server))
                .ToList();
            return new MissionBasedContestSettingParameters(transport.hideLeaderboard, missions);
        }

        public static TMissionBasedParameters CreateTransport(this MissionBasedContestSettingParameters parameters, BLConstants constants)
        {
            return new TMissionBasedParameters
            {
                hideLeaderboard = parameters.HideLeaderboard,
                missions = parameters.Missions.Select(mission => GetConverter(mission.MissionType).CreateTransport(mission, constants)).ToArray()
            };
        }

        /// <summary>
        /// A new converter is made for each mission. Six types are handled, one more than the
        /// editor factory offers, so GetWinningStreakInCasinoGames missions can be loaded and saved
        /// back but not created in the mission window.
        /// </summary>
        private static IMissionTransportConverter GetConverter(MissionType missionType)
        {
            switch (missionType)
            {
                case MissionType.AccumulateWinningsInCasinoGames:
                    return new AccumulateWinningsMissionTransportConverter();
                case MissionType.GetWinningStreakInCasinoGames:
                    return new GetWinningStreakMissionTransportConverter();
                case MissionType.PlayHands:
                    return new PlayHandsMissionTransportConverter();
                case MissionType.WinHandsAgainstCombination:
                    return new WinHandsAgainstCombinationTransportConverter();
                case MissionType.PlayTournaments:
                    return new PlayTournamentsMissionTransportConverter();
                case MissionType.KickPlayers:
                    return new KickPlayersMissionTransportConverter();
                default:
                    // Any other type stops the conversion, and the message names the type.
                    throw new ArgumentOutOfRangeException(nameof(missionType), $"No converter for mission type {missionType}");
            }
        }
    }
}
