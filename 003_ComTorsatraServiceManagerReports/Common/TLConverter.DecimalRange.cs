using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    public static partial class TLConverter
    {
        /// <summary>
        /// The range from the amount to the other (such as a stake or a buy-in); a bound sent as none
        /// is left open.
        /// </summary>
        public static BLDecimalRange GetDecimalRange(this TMoney from, TMoney to)
        {
            return new BLDecimalRange(from?.value == null ? (decimal?)null : from.GetDecimal(),
                to?.value == null ? (decimal?)null : to.GetDecimal());
        }
    }
}
