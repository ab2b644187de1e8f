/*
 * Bonus prize types for cash drops. A single bonus setting with an optional prize limit is one
 * case; for the by-stakes variant, a wallet tab holds rows of threshold, bonus setting and
 * optional limit.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Promotions.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Bonus
{
    internal class CashDropBonusPrize : CashDropPrize
    {
        public CashDropBonusPrize() : base(CashDropPrizeType.Bonuses)
        {
        }

        public int? MaxPrizes { get; set; }
        public BLBaseBonusSetting Prize { get; set; }
    }

    /// <summary>
    /// Rows are kept in a private list; callers read them through a read-only wrapper and replace
    /// them only via SetRows.
    /// </summary>
    internal class CashDropBonusTab
    {
        public CashDropBonusTab()
        {
            rows = new List<CashDropBonusTabRow>();
        }

        public IReadOnlyList<CashDropBonusTabRow> Rows => rows.AsReadOnly();
        public BLBaseGUID WalletId { get; set; }

        /// <summary>
        /// Clears before adding, so every call fully replaces the rows instead of appending.
        /// </summary>
        public void SetRows(IEnumerable<CashDropBonusTabRow> rows)
        {
            this.rows.Clear();
            this.rows.AddRange(rows);
        }

        readonly List<CashDropBonusTabRow> rows;
    }

    class CashDropBonusTabRow
    {
        public int? MaxPrizes { get; set; }
        public BLBaseBonusSetting Prize { get; set; }
        public decimal Threshold { get; set; }
    }
}
