/*
 * Base of all cash drop prizes, fixing the prize type at construction.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize
{
    abstract class CashDropPrize
    {
        protected CashDropPrize(CashDropPrizeType prizeType)
        {
            PrizeType = prizeType;
        }

        public CashDropPrizeType PrizeType { get; }
    }
}
