/*
 * Schedule for news: publish date, optional archive date and time zone, plus an optional daily
 * show window; null means the news is shown permanently.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    public class NewsSchedule : Schedule
    {
        public NewsSchedule(LocalDateTime publishDate, LocalDateTime? archiveDate, DateTimeZone timeZone)
            : base(publishDate, archiveDate, timeZone)
        {
        }

        public NewsShowOnDays ShowOnDays { get; set; }
    }
}
