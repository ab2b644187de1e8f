using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Periods
{
    /// <summary>
    /// Turns a period entered as a number of units into a time span and back, and names the units
    /// the editors offer.
    /// </summary>
    public static class PeriodTypesConverter
    {
        /// <summary>
        /// A month counts as 30 days, so a period of 30 days reads back as 1 month.
        /// </summary>
        private const int DAYS_IN_MONTH = 30;

        private const int DAYS_IN_WEEK = 7;

        public static IReadOnlyDictionary<PeriodType, string> MinuteHourDictionary { get; } = new Dictionary<PeriodType, string>
        {
            [PeriodType.Minute] = "minutes",
            [PeriodType.Hour] = "hours"
        };

        public static IReadOnlyDictionary<PeriodType, string> MinuteHourDayWeekMonthDictionary { get; } = new Dictionary<PeriodType, string>
        {
            [PeriodType.Minute] = "minutes",
            [PeriodType.Hour] = "hours",
            [PeriodType.Day] = "days",
            [PeriodType.Week] = "weeks",
            [PeriodType.Month] = "months"
        };

        public static TimeSpan GetPeriod(int value, PeriodType type)
        {
            switch (type)
            {
                case PeriodType.Minute:
                    return TimeSpan.FromMinutes(value);
                case PeriodType.Hour:
                    return TimeSpan.FromHours(value);
                case PeriodType.Day:
                    return TimeSpan.FromDays(value);
                case PeriodType.Week:
                    return TimeSpan.FromDays(value * DAYS_IN_WEEK);
                case PeriodType.Month:
                    return TimeSpan.FromDays(value * DAYS_IN_MONTH);
                default:
                    throw new ArgumentOutOfRangeException(nameof(type));
            }
        }

        /// <summary>
        /// The largest unit the period is a whole number of, and that number: 90 minutes gives
        /// (90, Minute), 2 hours gives (2, Hour), 14 days gives (2, Week). Zero gives (0, Minute).
        /// </summary>
        public static Tuple<int, PeriodType> ParsePeriod(TimeSpan period)
        {
            var minutes = (int)period.TotalMinutes;
            if (minutes == 0)
            {
                return Tuple.Create(0, PeriodType.Minute);
            }

            if (minutes % (60 * 24 * DAYS_IN_MONTH) == 0)
            {
                return Tuple.Create(minutes / (60 * 24 * DAYS_IN_MONTH), PeriodType.Month);
            }

            if (minutes % (60 * 24 * DAYS_IN_WEEK) == 0)
            {
                return Tuple.Create(minutes / (60 * 24 * DAYS_IN_WEEK), PeriodType.Week);
            }

            if (minutes % (60 * 24) == 0)
            {
                return Tuple.Create(minutes / (60 * 24), PeriodType.Day);
            }

            if (minutes % 60 == 0)
            {
                return Tuple.Create(minutes / 60, PeriodType.Hour);
            }

            return Tuple.Create(minutes, PeriodType.Minute);
        }
    }
}
