using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters
{
    /// <summary>
    /// One game type of the high combination contests: its name, its combinations by id with their
    /// names, and whether the "both pocket cards" option applies to it.
    /// </summary>
    internal class HclGameTypeConfig
    {
        public HclGameTypeConfig(BLBaseGUID gameType, string gameTypeName, IReadOnlyDictionary<BLBaseGUID, string> combinations, bool showBothPocketCardsFlag)
        {
            GameType = gameType;
            GameTypeName = gameTypeName;
            Combinations = combinations;
            ShowBothPocketCardsFlag = showBothPocketCardsFlag;
        }

        public BLBaseGUID GameType { get; }

        public string GameTypeName { get; }

        public IReadOnlyDictionary<BLBaseGUID, string> Combinations { get; }

        public bool ShowBothPocketCardsFlag { get; }
    }
}
