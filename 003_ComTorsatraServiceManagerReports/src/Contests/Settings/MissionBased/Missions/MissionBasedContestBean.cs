/*
 * Carries the lookup data the mission editor needs. This covers mission groups, access rules for
 * tables, tournaments and casino, game-type configs keyed by GUID, instant prize bonus settings,
 * currencies and a documentation page URL. MissionNavigationService hands it unchanged to the
 * mission view model. Every property is settable and unchecked.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions
{
    internal class MissionBasedContestBean
    {
        public IReadOnlyList<MissionTypeGroup> MissionGroups { get; set; }
        public IReadOnlyList<BLAccessRuleItem> TablesAccessRules { get; set; }
        public IReadOnlyList<BLAccessRuleItem> TournamentsAccessRules { get; set; }
        public IReadOnlyList<BLAccessRuleItem> CasinoAccessRules { get; set; }
        public IReadOnlyDictionary<BLBaseGUID, SclGameTypeConfig> Config { get; set; }
        public BonusSettingsBean InstantPrizeBonusSettingsBean { get; set; }
        public CurrenciesBean CurrenciesBean { get; set; }
        public WebDocPageUrl WebDocPageUrl { get; set; }
    }
}
