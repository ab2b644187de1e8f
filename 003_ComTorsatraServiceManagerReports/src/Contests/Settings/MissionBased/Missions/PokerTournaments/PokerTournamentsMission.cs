/*
 * Abstract base for tournament missions. It passes the names to Mission and adds a settable
 * tournaments filter rule id, which the transport converters read and write.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments;

internal abstract class PokerTournamentsMission : Mission {
    protected PokerTournamentsMission( IReadOnlyList<MissionName> names ) : base( names ) { }

    public BLBaseGUID TournamentsFilterRuleId { get; set; }
}
