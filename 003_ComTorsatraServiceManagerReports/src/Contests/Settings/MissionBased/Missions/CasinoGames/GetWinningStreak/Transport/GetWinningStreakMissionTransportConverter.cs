/*
 * Converts between the transport TGetWinningStreakInCasinoGamesMission and GetWinningStreakMission
 * by copying the rounds count across; names come from GetMissionNames when reading.
 */
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.CasinoGames.GetWinningStreak.Transport
{
    internal class GetWinningStreakMissionTransportConverter : CasinoGameMissionTransportConverter<
        TGetWinningStreakInCasinoGamesMission, GetWinningStreakMission>
    {
        protected override GetWinningStreakMission CreateMission(TGetWinningStreakInCasinoGamesMission transport,
            BLConstants constants)
        {
            // A transport rounds value below 3 makes the mission constructor throw.
            return new GetWinningStreakMission(
                GetMissionNames(transport),
                transport.rounds);
        }

        protected override TGetWinningStreakInCasinoGamesMission CreateMissionTransport(GetWinningStreakMission mission,
            BLConstants constants)
        {
            // Only rounds is set on the new transport object here.
            return new TGetWinningStreakInCasinoGamesMission
            {
                rounds = mission.Rounds
            };
        }
    }
}
