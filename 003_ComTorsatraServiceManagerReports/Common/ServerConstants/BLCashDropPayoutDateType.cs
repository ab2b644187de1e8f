/*
 * Holds the ids of the four cash drop payout date rules, read once from the transport object at
 * construction into get-only properties.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the cash drop payout date rules.
    /// </summary>
    public class BLCashDropPayoutDateType
    {
        public BLCashDropPayoutDateType(TCashDropPayoutDateType transport)
        {
            // A null transport makes ?. skip the GetBaseGUID call, so all four ids stay null;
            // otherwise each comes from its own field.
            Immediate = transport?.immediate.GetBaseGUID();
            NextDay = transport?.nextDay.GetBaseGUID();
            NearestWeekday = transport?.nearestWeekday.GetBaseGUID();
            Manual = transport?.manual.GetBaseGUID();
        }

        public BLBaseGUID Immediate { get; }

        public BLBaseGUID NextDay { get; }

        public BLBaseGUID NearestWeekday { get; }

        public BLBaseGUID Manual { get; }
    }
}
