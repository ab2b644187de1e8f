/*
 * Mission model for winning hands against a card combination. It adds only a constructor, which
 * forwards names, game type, count and combination to its base, and its MissionType value.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination;

internal class WinHandsAgainstCombinationMission : PokerTablesCardsCombinationMission {
    public WinHandsAgainstCombinationMission( IReadOnlyList<MissionName> names, BLBaseGUID gameType, int combinationsNumber,
        BLBaseGUID combination ) : base( names, gameType, combinationsNumber, combination ) { }

    public override MissionType MissionType => Missions.MissionType.WinHandsAgainstCombination;
}
