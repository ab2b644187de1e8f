using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Base
{
    /// <summary>
    /// Marks a filter field whose selector the filter makes for its server when it is created:
    /// BLReportBaseFilter sets the field to what CreateSelector returns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public abstract class FilterSelectorAttribute : Attribute
    {
        /// <summary>
        /// The selector for a field of fieldType on the server; null leaves the field unset.
        /// </summary>
        public abstract object CreateSelector(Type fieldType, IServer server);
    }
}
