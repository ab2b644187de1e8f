/*
 * Converts play-tournaments missions between the transport type TPlayTournamentsMission and the
 * PlayTournamentsMission model, with names supplied by the base converter's GetMissionNames.
 * Incoming, the tournament count and player-must number are copied, the filter GUID is resolved,
 * and the outcome GUID is mapped to the enum through a converter built from the session constants.
 * Outgoing runs the reverse and leaves playerMust unset when the mission has no outcome.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.Transport
{
    // ReSharper disable once ClassCanBeSealed.Global
    internal class PlayTournamentsMissionTransportConverter : MissionTransportConverter<TPlayTournamentsMission, PlayTournamentsMission>
    {
        protected override PlayTournamentsMission CreateMission(TPlayTournamentsMission transport, BLConstants constants)
        {
            // A tournamentsNumber of zero makes the mission constructor throw TorsatraException,
            // so a transport carrying zero fails here.
            var mission = new PlayTournamentsMission(GetMissionNames(transport), transport.tournamentsNumber)
            {
                TournamentsFilterRuleId = TLConverterBase.GetBaseGUID(transport.tournamentsFilter),
                PlayerMustNumber = transport.playerMustNumber
            };

            var playerMust = TLConverterBase.GetBaseGUID(transport.playerMust);
            // A null GUID leaves PlayerMust null, which the view model reads as the condition
            // being disabled.
            if (playerMust != null)
            {
                mission.PlayerMust =
                    new PlayTournamentsMissionPlayerMustEnumConverter(constants.PlayTournamentsMissionPlayerMust).CreateEnum(playerMust);
            }

            return mission;
        }

        protected override TPlayTournamentsMission CreateMissionTransport(PlayTournamentsMission mission, BLConstants constants)
        {
            var transport = new TPlayTournamentsMission
            {
                tournamentsNumber = mission.Tournaments,
                playerMustNumber = mission.PlayerMustNumber,
                tournamentsFilter = TLConverter.PrepareGuid(mission.TournamentsFilterRuleId)
            };

            // Without an outcome, playerMust stays at its default while playerMustNumber is still
            // copied as stored.
            if (mission.PlayerMust.HasValue)
            {
                transport.playerMust =
                    TLConverter.PrepareGuid(new PlayTournamentsMissionPlayerMustEnumConverter(constants.PlayTournamentsMissionPlayerMust).CreateId(
                        mission.PlayerMust.Value));
            }

            return transport;
        }
    }
}
