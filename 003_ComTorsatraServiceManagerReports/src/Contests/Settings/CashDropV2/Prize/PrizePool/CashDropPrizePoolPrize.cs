/*
 * Holds a prize-pool prize: a pool amount as money, plus per-stake multiplier tables.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool
{
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Common.WalletTabs;

class CashDropPrizePoolPrize : CashDropPrize
{
    private readonly List<RangedValues> multipliers;

    public CashDropPrizePoolPrize(CashDropPrizeType prizeType) : base(prizeType)
    {
        multipliers = new List<RangedValues>();
    }


    public Money PrizePool { get; set; }

    public IReadOnlyList<RangedValues> Multipliers => multipliers.AsReadOnly();

    /// <summary>
    /// Unlike the jackpot prize, this keeps every table, including tables with only zero values.
    /// </summary>
    public void SetMultipliers(IEnumerable<RangedValues> multipliers)
    {
        this.multipliers.Clear();
        this.multipliers.AddRange(multipliers);
    }
}
}
