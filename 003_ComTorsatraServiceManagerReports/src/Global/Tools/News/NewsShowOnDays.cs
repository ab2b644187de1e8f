using Com.Torsatra.ServiceManager.BizLogic.WeekDay;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    /// <summary>
    /// Limits when a published news record shows: on the week days (all days when none) between
    /// the two times of day.
    /// </summary>
    public class NewsShowOnDays
    {
        public NewsShowOnDays(WeekDays weekDays, LocalTime fromTime, LocalTime toTime)
        {
            WeekDays = weekDays ?? new WeekDays();
            FromTime = fromTime;
            ToTime = toTime;
        }

        public WeekDays WeekDays { get; }

        public LocalTime FromTime { get; }

        public LocalTime ToTime { get; }
    }
}
