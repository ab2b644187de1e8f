/*
 * Specialises the base period filter to a date-and-time range. CreateRange supplies the range from
 * BLDateTimeRange's default, and ReportPeriodWithTime exposes the base's ReportPeriodRange to the
 * filter UI as "Reporting period".
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// A filter over a period of dates with times, starting with the current day.
    /// </summary>
    [Serializable]
    internal abstract class BLRepPeriodWithTimeFilter : BLBaseRepPeriodFilter<BLDateTimeRange>
    {
        protected BLRepPeriodWithTimeFilter()
        {
        }

        protected BLRepPeriodWithTimeFilter(IServer server)
            : base(server)
        {
        }

        protected BLRepPeriodWithTimeFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        protected override BLDateTimeRange CreateRange()
        {
            // Returns a new default range on each call, never a stored one.
            return BLDateTimeRange.CreateDefaultRange();
        }

        [DisplayText("Reporting period")]
        [FilterCategory]
        public virtual BLDateTimeRange ReportPeriodWithTime
        {
            // Reads and writes pass straight to ReportPeriodRange, so the two properties always
            // hold the same range.
            get { return ReportPeriodRange; }
            set { ReportPeriodRange = value; }
        }
    }
}
