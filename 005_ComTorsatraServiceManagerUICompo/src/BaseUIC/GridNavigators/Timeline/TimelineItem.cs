using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline
{
    /// <summary>
    /// One object of a timeline report: its period, its row (category) and its caption.
    /// </summary>
    public class TimelineItem
    {
        public TimelineItem(BLBase obj, TimelineCategory category, DateTime start, DateTime end, string caption)
        {
            Object = obj;
            Category = category;
            Start = start;
            End = end;
            Caption = caption;
        }

        public BLBase Object { get; }

        public TimelineCategory Category { get; }

        public DateTime Start { get; }

        public DateTime End { get; }

        public string Caption { get; }
    }
}
