using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// What the server offers the contest parameters editors: the game types of the high
    /// combination contests with their combinations.
    /// </summary>
    internal class ContestEditorConfig
    {
        public ContestEditorConfig(IReadOnlyDictionary<BLBaseGUID, HclGameTypeConfig> hclGameTypeConfigs)
        {
            HclGameTypeConfigs = hclGameTypeConfigs;
        }

        public IReadOnlyDictionary<BLBaseGUID, HclGameTypeConfig> HclGameTypeConfigs { get; }
    }
}
