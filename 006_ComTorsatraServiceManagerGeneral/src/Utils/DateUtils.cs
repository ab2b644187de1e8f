using System;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Moving dates to the start or end of their day, for date-only editors.
    /// </summary>
    public static class DateUtils
    {
        /// <summary>
        /// The start of the date's day.
        /// </summary>
        public static DateTime TruncateToDays(DateTime dateTime)
        {
            return dateTime.Date;
        }

        /// <summary>
        /// The last moment of the date's day (23:59:59.999), so a date-only end takes in that day.
        /// </summary>
        public static DateTime ExtendsToEndDate(this DateTime dateTime)
        {
            return dateTime.Date.AddDays(1).AddMilliseconds(-1);
        }
    }
}
