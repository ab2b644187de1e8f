/*
 * Converts win-hands-against-combination missions between their transport objects and mission
 * models. CreateMission builds a mission from the transport's names, game type GUID, hands number
 * and combination, then sets the filter rule, raked flag and minimum-players flag. Pocket cards
 * are applied only when the transport says the combination must include them.
 * CreateMissionTransport works the other way, writing CombinationsNumber into handsNumber and
 * copying every pocket-card field along with the include flag.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination.Transport;

internal class WinHandsAgainstCombinationTransportConverter : MissionTransportConverter<TWinHandsAgainstCombinationMission,
    WinHandsAgainstCombinationMission> {
    protected override WinHandsAgainstCombinationMission CreateMission( TWinHandsAgainstCombinationMission transport, BLConstants constants ) {
        // transport.handsNumber fills the combinationsNumber constructor parameter, which matches
        // CombinationsNumber being written back to handsNumber.
        var mission = new WinHandsAgainstCombinationMission( GetMissionNames( transport ), TLConverterBase.GetBaseGUID( transport.gameType ),
            transport.handsNumber, TLConverterBase.GetBaseGUID( transport.combination ) ) {
            TablesFilterRuleId = TLConverterBase.GetBaseGUID( transport.tablesFilter ),
            MustBeRaked = transport.onlyRakedHands,
            MinThreeActivePlayers = transport.minThreeActivePlayers
        };

        // When the flag is false, the transport's pocket-card fields are ignored and the mission's
        // PocketCardsCombination is left as the constructor made it.
        if (transport.combinationMustIncludePocketCards) {
            mission.PocketCardsCombination.SetPocketCards( transport.pocketCard1, transport.pocketCard2, transport.pocketCardsPaired,
                transport.pocketCardsSuited );
        }

        return mission;
    }

    protected override TWinHandsAgainstCombinationMission CreateMissionTransport( WinHandsAgainstCombinationMission mission,
        BLConstants constants ) {
        var pocketCardsCombination = mission.PocketCardsCombination;
        // All four pocket-card fields are written whatever the include flag says, so the receiving
        // side must check combinationMustIncludePocketCards before using them.
        return new TWinHandsAgainstCombinationMission {
            combination = TLConverter.PrepareGuid( mission.Combination ),
            gameType = TLConverter.PrepareGuid( mission.GameType ),
            handsNumber = mission.CombinationsNumber,
            minThreeActivePlayers = mission.MinThreeActivePlayers,
            onlyRakedHands = mission.MustBeRaked,
            combinationMustIncludePocketCards = pocketCardsCombination.CombinationMustIncludePocketCards,
            pocketCard1 = pocketCardsCombination.PocketCard1,
            pocketCard2 = pocketCardsCombination.PocketCard2,
            pocketCardsPaired = pocketCardsCombination.PocketCardsPaired,
            pocketCardsSuited = pocketCardsCombination.PocketCardsSuited,
            tablesFilter = TLConverter.PrepareGuid( mission.TablesFilterRuleId )
        };
    }
}
