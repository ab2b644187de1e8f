/*
 * A usage-per-period limit that compares as a value, so limits read at different times are equal
 * when count, length and unit all match.
 */
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes.View.Limits
{
    /// <summary>
    /// At most Count usages within Length units of the period unit type.
    /// </summary>
    public class BLUsagePerPeriod
    {
        public long Count { get; set; }

        public int Length { get; set; }

        public BLBaseGUID PeriodUnitType { get; set; }

        public override bool Equals(object obj)
        {
            return obj is BLUsagePerPeriod other && Count == other.Count && Length == other.Length && Equals(PeriodUnitType, other.PeriodUnitType);
        }

        public override int GetHashCode()
        {
            // The unit is left out of the hash; for Count 5 and Length 1 it is 5 ^ 1 = 4.
            return Count.GetHashCode() ^ Length;
        }
    }
}
