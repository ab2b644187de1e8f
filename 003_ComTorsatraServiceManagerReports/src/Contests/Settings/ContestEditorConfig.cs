using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// What the server offers the contest parameters editors: the game types of the high
    /// combination contests with their combinations, and what the TLT conditions may use.
    /// </summary>
    internal class ContestEditorConfig
    {
        public ContestEditorConfig(IReadOnlyDictionary<BLBaseGUID, HclGameTypeConfig> hclGameTypeConfigs, TournamentLbpTableConfig tournamentLbpTableConfig)
        {
            HclGameTypeConfigs = hclGameTypeConfigs;
            TournamentLbpTableConfig = tournamentLbpTableConfig;
        }

        public IReadOnlyDictionary<BLBaseGUID, HclGameTypeConfig> HclGameTypeConfigs { get; }

        public TournamentLbpTableConfig TournamentLbpTableConfig { get; }

        /// <summary>
        /// The game types of the specific combination missions with their combinations.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, SclGameTypeConfig> SclGameTypeConfigs { get; set; }
    }
}
