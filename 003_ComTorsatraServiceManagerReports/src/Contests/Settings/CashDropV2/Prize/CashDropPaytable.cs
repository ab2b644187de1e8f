using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize
{
    /// <summary>
    /// A cash drop prize as the contest paytable lists it: its kind, amount and whether a jackpot
    /// is running.
    /// </summary>
    internal class CashDropPaytable
    {
        public CashDropPaytable(CashDropPrizeType prizeType, Money? amount, bool activeJackpot)
        {
            PrizeType = prizeType;
            Amount = amount;
            ActiveJackpot = activeJackpot;
        }

        public CashDropPrizeType PrizeType { get; }

        public Money? Amount { get; }

        public bool ActiveJackpot { get; }
    }
}
