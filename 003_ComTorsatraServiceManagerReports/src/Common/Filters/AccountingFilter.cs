/*
 * Abstract base for accounting filters whose reporting period is a CoarsenedDateTimeRange. The
 * server and deserialization constructors attach the server's accounting coarsening config from
 * SessionDataCache to the range. The parameterless constructor leaves it unset.
 */
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    internal abstract class AccountingFilter : BLBaseRepPeriodFilter<CoarsenedDateTimeRange>
    {
        protected AccountingFilter()
        {
        }

        protected AccountingFilter(IServer server)
            : base(server)
        {
            ReportPeriodRange.Config = SessionDataCache.Instance[server].AccCoarseningConfig;
        }

        protected AccountingFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
            // This reads the Server property instead of a parameter, so it relies on base(si, ctx)
            // having restored the server first.
            ReportPeriodRange.Config = SessionDataCache.Instance[Server].AccCoarseningConfig;
        }

        protected override CoarsenedDateTimeRange CreateRange()
        {
            // New filters start from the default date range, wrapped for coarsening.
            return new CoarsenedDateTimeRange(BLDateTimeRange.CreateDefaultRange());
        }

        [DisplayText("Reporting period")]
        [FilterCategory]
        [DescriptionText("Global reporting period")]
        public virtual CoarsenedDateTimeRange ReportPeriodWithTime
        {
            get { return ReportPeriodRange; }
            set { ReportPeriodRange = value; }
        }
    }
}
