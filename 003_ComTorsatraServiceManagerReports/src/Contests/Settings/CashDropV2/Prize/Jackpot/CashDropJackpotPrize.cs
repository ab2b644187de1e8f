/*
 * Holds the settings of a cash-drop jackpot prize: the amount, fee, maximum fee, part of pot,
 * wallet and per-stake multiplier tables. SetMultipliers filters the tables before it stores them.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot
{
using Com.Torsatra.ServiceManager.BizLogic;
using System.Collections.Generic;
using System.Linq;
using Common.WalletTabs;

class CashDropJackpotPrize : CashDropPrize
{
    private readonly List<RangedValues> multipliers;

    public CashDropJackpotPrize(CashDropPrizeType prizeType) : base(prizeType)
    {
        multipliers = new List<RangedValues>();
    }


    public decimal Amount {get; set; }
    public decimal Fee { get; set; }
    public decimal MaxFee { get; set; }
    public decimal PartOfPot { get; set; }

    public BLBaseGUID WalletId { get; set; }

    public IReadOnlyList<RangedValues> Multipliers => multipliers.AsReadOnly();

    /// <summary>
    /// Replaces the stored tables and keeps only those with at least one value above zero, so a
    /// table of all zeros or with no rows is dropped.
    /// </summary>
    public void SetMultipliers(IEnumerable<RangedValues> multipliers)
    {
        this.multipliers.Clear();
        this.multipliers.AddRange(
            multipliers.Where(
                tab => tab.Values.Any(row => row.Value > 0)));
    }
}
}
