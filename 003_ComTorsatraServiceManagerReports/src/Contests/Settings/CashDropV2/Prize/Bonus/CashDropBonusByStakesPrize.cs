/*
 * Bonus prize whose tabs differ by stake. The tab list is created once and exposed read-only, and
 * SetTabs replaces its whole content. Passing an empty sequence leaves no tabs.
 */
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Bonus
{
    internal class CashDropBonusByStakesPrize : CashDropPrize
    {
        public CashDropBonusByStakesPrize() : base(CashDropPrizeType.BonusesDifferByStakes)
        {
            tabs = new List<CashDropBonusTab>();
        }

        public IReadOnlyCollection<CashDropBonusTab> Tabs => tabs.AsReadOnly();

        public void SetTabs(IEnumerable<CashDropBonusTab> tabs)
        {
            this.tabs.Clear();
            this.tabs.AddRange(tabs);
        }

        readonly List<CashDropBonusTab> tabs;
    }
}
