using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A tournament start schedule: its kind, time zone and the number of starts made so far.
    /// </summary>
    [Serializable]
    public abstract class TBaseSchedule : TBaseTransportObject
    {
        public TGuid type;

        public TTimezone timezone;

        public int startsCount;
    }

    /// <summary>
    /// Starts once at each of the given instants.
    /// </summary>
    [Serializable]
    public class TOnceSchedule : TBaseSchedule
    {
        public DateTime[] startDates;
    }

    /// <summary>
    /// Starts repeatedly at the given times of day from the start date, until the finish date or
    /// the maximum number of starts.
    /// </summary>
    [Serializable]
    public abstract class TBasePeriodicalSchedule : TBaseSchedule
    {
        /// <summary>
        /// Null when the schedule has no finish date.
        /// </summary>
        public DateTime? finishDate;

        public int? maxStarts;

        public TLocalDateTime startDate;

        public TLocalTime[] startTimes;
    }

    /// <summary>
    /// Starts every given number of milliseconds.
    /// </summary>
    [Serializable]
    public class THourlySchedule : TBasePeriodicalSchedule
    {
        public int everyTime;
    }

    /// <summary>
    /// Starts every given number of days, or on weekdays, or on weekends.
    /// </summary>
    [Serializable]
    public class TDailySchedule : TBasePeriodicalSchedule
    {
        public int everyDay;

        public bool everyWeekdays;

        public bool everyWeekend;
    }

    /// <summary>
    /// Starts on the given ISO days of week, every given number of weeks.
    /// </summary>
    [Serializable]
    public class TWeeklySchedule : TBasePeriodicalSchedule
    {
        public int[] daysOfWeek;

        public int everyWeeks;
    }

    /// <summary>
    /// Starts in the given months on a day of the month, or on a weekday of a week of the month.
    /// </summary>
    [Serializable]
    public class TMonthlySchedule : TBasePeriodicalSchedule
    {
        public int dayOfMonth;

        public int[] monthOfYear;

        public TGuid typeDayOfMonth;

        public int weekdayOfMonth;
    }

    /// <summary>
    /// Asks for the starts of a periodical schedule from a date on.
    /// </summary>
    [Serializable]
    public class TGetTournamentScheduleTimelineArgs : TBaseTransportObject
    {
        public DateTime fromDate;

        public TBasePeriodicalSchedule schedule;

        public int maxResults;
    }

    /// <summary>
    /// The starts of a schedule.
    /// </summary>
    [Serializable]
    public class TScheduleTimeline : TBaseTransportObject
    {
        /// <summary>
        /// The last start without the schedule's limits, as an ISO instant text.
        /// </summary>
        public string lastStartDate;

        public DateTime[] rows;

        public int startsCount;
    }

    /// <summary>
    /// Asks for the next start of a schedule after a date.
    /// </summary>
    [Serializable]
    public class TGetTournamentScheduleNextStartArgs : TBaseTransportObject
    {
        public DateTime fromDate;

        public TBaseSchedule schedule;
    }

    /// <summary>
    /// The next start of a schedule.
    /// </summary>
    [Serializable]
    public class TTournamentScheduleNextStart : TBaseTransportObject
    {
        public DateTime nextStart;
    }

    /// <summary>
    /// The tournaments of a setting: those still running and the latest completed.
    /// </summary>
    [Serializable]
    public class TTournamentTimeline : TBaseTransportObject
    {
        public TTournamentTimelineItem[] active;

        public TTournamentTimelineItem[] completed;
    }

    /// <summary>
    /// One tournament of a timeline.
    /// </summary>
    [Serializable]
    public class TTournamentTimelineItem : TBaseTransportObject
    {
        public TGuid guid;

        public string caption;

        public DateTime? startDate;
    }
}
