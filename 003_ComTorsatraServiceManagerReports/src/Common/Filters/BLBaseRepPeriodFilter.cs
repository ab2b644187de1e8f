using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// A filter of a report over a period; the subclass decides the kind of range it starts with.
    /// </summary>
    [Serializable]
    internal abstract class BLBaseRepPeriodFilter<T> : BLReportBaseFilter
        where T : BLDateTimeRange
    {
        private T reportPeriodRange;

        protected BLBaseRepPeriodFilter()
        {
            reportPeriodRange = CreateRange();
        }

        protected BLBaseRepPeriodFilter(IServer server)
            : base(server)
        {
            reportPeriodRange = CreateRange();
        }

        protected BLBaseRepPeriodFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        protected T ReportPeriodRange
        {
            get { return reportPeriodRange; }
            set { reportPeriodRange = value; }
        }

        /// <summary>
        /// The range a new filter starts with.
        /// </summary>
        protected abstract T CreateRange();

        /// <summary>
        /// Fills the period; the transport must be a TRepPeriodFilter.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TRepPeriodFilter)baseFilter;
            filter.period = TLConverter.PrepareDateRange(reportPeriodRange, false);
            return base.InitFilter(filter);
        }
    }
}
