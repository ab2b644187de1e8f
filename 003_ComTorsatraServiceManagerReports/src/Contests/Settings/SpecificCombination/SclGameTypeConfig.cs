using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardCombination;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination
{
    /// <summary>
    /// One poker game type of the specific combination contests and missions: its name and its
    /// combinations by group.
    /// </summary>
    internal class SclGameTypeConfig
    {
        public SclGameTypeConfig(BLBaseGUID gameType, string gameTypeName, IReadOnlyDictionary<string, IReadOnlyList<Combination>> combinationGroups)
        {
            GameType = gameType;
            GameTypeName = gameTypeName;
            CombinationGroups = combinationGroups;
        }

        public BLBaseGUID GameType { get; }

        public string GameTypeName { get; }

        public IReadOnlyDictionary<string, IReadOnlyList<Combination>> CombinationGroups { get; }
    }
}
