/*
 * Holds the combinations allowed as a minimum hand for one game type, indexed two ways: by
 * combination id and by group name. Both indexes are built once from the same list. A duplicate
 * combination id makes ToDictionary throw, and each group keeps the combinations in the order the
 * list gave them.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
    public class BadBeatMinCombinationConfig
    {
        public BadBeatMinCombinationConfig(BLBaseGUID gameType, IReadOnlyList<Combination> minCombinations)
        {
            GameType = gameType;
            Combinations = minCombinations.ToDictionary(combination => combination.Id);
            CombinationGroups = minCombinations
                .GroupBy(combination => combination.Group)
                .ToDictionary(group => group.Key, group => (IReadOnlyList<Combination>)group.ToList());
        }

        public BLBaseGUID GameType { get; }
        public IReadOnlyDictionary<BLBaseGUID, Combination> Combinations { get; }
        public IReadOnlyDictionary<string, IReadOnlyList<Combination>> CombinationGroups { get; }
    }
}
