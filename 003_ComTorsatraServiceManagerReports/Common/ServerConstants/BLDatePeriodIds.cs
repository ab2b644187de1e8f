using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the kinds of period a count of periods is given in, such as how long before a
    /// ticket expires its reminder is sent.
    /// </summary>
    public class BLDatePeriodIds
    {
        public BLDatePeriodIds(TDatePeriodIds transport)
        {
            Daily = transport?.daily.GetBaseGUID();
        }

        public BLBaseGUID Daily { get; }
    }
}
