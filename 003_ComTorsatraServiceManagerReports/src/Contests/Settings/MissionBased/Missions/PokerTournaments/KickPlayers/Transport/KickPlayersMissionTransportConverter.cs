/*
 * Converts kick-players missions to and from their transport form. It maps kickoutsNumber to
 * Kickouts and carries the single-event flag and the tournaments filter GUID across. CreateMission
 * goes through the KickPlayersMission constructor, so a transport with a zero kickoutsNumber
 * throws TorsatraException instead of yielding a mission.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers.Transport;

internal class KickPlayersMissionTransportConverter : MissionTransportConverter<TKickPlayersMission, KickPlayersMission> {
    protected override KickPlayersMission CreateMission( TKickPlayersMission transport, BLConstants constants ) {
        return new KickPlayersMission( GetMissionNames( transport ), transport.kickoutsNumber ) {
            TournamentsFilterRuleId = TLConverterBase.GetBaseGUID( transport.tournamentsFilter ),
            InSingleEvent = transport.inSingleEvent
        };
    }

    protected override TKickPlayersMission CreateMissionTransport( KickPlayersMission mission, BLConstants constants ) {
        return new TKickPlayersMission {
            kickoutsNumber = mission.Kickouts,
            inSingleEvent = mission.InSingleEvent,
            tournamentsFilter = TLConverter.PrepareGuid( mission.TournamentsFilterRuleId )
        };
    }
}
