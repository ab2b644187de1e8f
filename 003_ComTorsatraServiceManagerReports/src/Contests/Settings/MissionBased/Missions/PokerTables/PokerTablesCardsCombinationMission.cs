using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardsCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables
{
    /// <summary>
    /// Base for missions that count hands with a card combination in a game type, optionally made
    /// with given pocket cards.
    /// </summary>
    internal abstract class PokerTablesCardsCombinationMission : PokerTablesMission
    {
        protected PokerTablesCardsCombinationMission(IReadOnlyList<MissionName> names, BLBaseGUID gameType, int combinationsNumber,
            BLBaseGUID combination) : base(names)
        {
            GameType = gameType;
            CombinationsNumber = combinationsNumber;
            Combination = combination;
        }

        public BLBaseGUID GameType { get; set; }
        public int CombinationsNumber { get; set; }
        public BLBaseGUID Combination { get; set; }

        /// <summary>
        /// Starts without pocket cards; editors write into this object rather than replace it.
        /// </summary>
        public PocketCardsCombination PocketCardsCombination { get; } = new PocketCardsCombination();
    }
}
