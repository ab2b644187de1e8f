using System;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Rounds dates down to the start of a period ("Truncate", "GetStartOf") or up to its last
    /// minute ("Extends", "GetEndOf"). Editors work to the minute, so a period ends at hh:59 or
    /// 23:59 of its last day. Weeks run from Monday to Sunday.
    /// </summary>
    public static class DateTimeExtensions
    {
        public static DateTime TruncateToMinutes(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, 0, dateTime.Kind);
        }

        public static DateTime TruncateToHours(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, dateTime.Day, dateTime.Hour, 0, 0, dateTime.Kind);
        }

        public static DateTime TruncateToDays(this DateTime dateTime)
        {
            return dateTime.Date;
        }

        /// <summary>
        /// The start of the same minute (the editors' last moment of a minute is its start).
        /// </summary>
        public static DateTime ExtendsToMinutes(this DateTime dateTime)
        {
            return dateTime.TruncateToMinutes();
        }

        /// <summary>
        /// The last minute of the hour (hh:59).
        /// </summary>
        public static DateTime ExtendsToHours(this DateTime dateTime)
        {
            return dateTime.TruncateToHours().AddMinutes(59);
        }

        /// <summary>
        /// The last minute of the day (23:59).
        /// </summary>
        public static DateTime ExtentsToDays(this DateTime dateTime)
        {
            return dateTime.Date.AddDays(1).AddMinutes(-1);
        }

        public static DateTime GetStartOfWeek(this DateTime dateTime)
        {
            int daysFromMonday = ((int)dateTime.DayOfWeek + 6) % 7;
            return dateTime.Date.AddDays(-daysFromMonday);
        }

        public static DateTime GetEndOfWeek(this DateTime dateTime)
        {
            return dateTime.GetStartOfWeek().AddDays(6);
        }

        public static DateTime GetStartOfMonth(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0, dateTime.Kind);
        }

        public static DateTime GetEndOfMonth(this DateTime dateTime)
        {
            return dateTime.GetStartOfMonth().AddMonths(1).AddDays(-1);
        }

        public static DateTime GetStartOfYear(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 1, 1, 0, 0, 0, dateTime.Kind);
        }

        public static DateTime GetEndOfYear(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 12, 31, 0, 0, 0, dateTime.Kind);
        }

        /// <summary>
        /// The time to the minute, seconds dropped.
        /// </summary>
        public static TimeSpan GetHoursAndMinutesTimeSpan(this TimeSpan timeSpan)
        {
            return new TimeSpan(timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, 0);
        }

        /// <summary>
        /// The last moment of the time's minute (hh:mm:59.999).
        /// </summary>
        public static TimeSpan ExtendsTimeSpan(this TimeSpan timeSpan)
        {
            return timeSpan.GetHoursAndMinutesTimeSpan().Add(TimeSpan.FromMinutes(1)).Subtract(TimeSpan.FromMilliseconds(1));
        }
    }
}
