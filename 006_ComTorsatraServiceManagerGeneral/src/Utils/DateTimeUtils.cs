using System;

namespace Com.Torsatra.ServiceManager.Utils
{
    /// <summary>
    /// Checks for the values that stand for "no date".
    /// </summary>
    public static class DateTimeUtils
    {
        /// <summary>
        /// True for null, DateTime.MinValue and DateTime.MaxValue.
        /// </summary>
        public static bool IsNullOrMinMax(this DateTime? dateTime)
        {
            return dateTime == null || dateTime.Value == DateTime.MinValue || dateTime.Value == DateTime.MaxValue;
        }
    }
}
