using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// Gives a filter field a choice of slot coin values, which the operator enters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class CoinsSelectorAttribute : FilterSelectorAttribute
    {
        public override object CreateSelector(Type fieldType, IServer server)
        {
            return new CollectionMultiSelector(new object[0]);
        }
    }
}
