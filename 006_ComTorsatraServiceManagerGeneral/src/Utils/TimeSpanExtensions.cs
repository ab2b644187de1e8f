using System;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// A time span in the whole units an editor shows it in.
    /// </summary>
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// The whole minutes of the span, the rest dropped.
        /// </summary>
        public static int ToTotalMinutes(this TimeSpan timeSpan)
        {
            return (int)timeSpan.TotalMinutes;
        }

        /// <summary>
        /// The whole hours of the span, the rest dropped.
        /// </summary>
        public static int ToTotalHours(this TimeSpan timeSpan)
        {
            return (int)timeSpan.TotalHours;
        }
    }
}
