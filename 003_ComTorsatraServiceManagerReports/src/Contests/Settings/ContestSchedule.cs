using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// When a contest setting runs: its period type, time zone, first start and optional finish,
    /// the daily activity window and, for lotteries, the number of periods per draw.
    /// </summary>
    public class ContestSchedule
    {
        public ContestSchedule(ContestSchedulePeriod type)
        {
            Type = type;
        }

        public ContestSchedulePeriod Type { get; }

        public string TimeZoneId { get; set; }

        public DateTime? StartDate { get; set; }

        public DateTime? FinishDate { get; set; }

        public TimeSpan? ActivityPeriodFrom { get; set; }

        public TimeSpan? ActivityPeriodTo { get; set; }

        public int? PeriodsCount { get; set; }
    }
}
