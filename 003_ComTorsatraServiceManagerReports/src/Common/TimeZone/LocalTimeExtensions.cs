/*
 * Time-of-day rounding: TruncateToMinute drops seconds and below, and ExtendToMinute keeps the
 * hour and minute and fills in the last nanosecond, so 10:15:20 becomes 10:15:59.999999999.
 */
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone
{
    public static class LocalTimeExtensions
    {
        public static LocalTime TruncateToMinute(this LocalTime time)
        {
            return time.With(TimeAdjusters.TruncateToMinute)!;
        }

        public static LocalTime ExtendToMinute(this LocalTime time)
        {
            var max = LocalTime.MaxValue;
            return new LocalTime(time.Hour, time.Minute, max.Second).PlusNanoseconds(max.NanosecondOfSecond);
        }
    }
}
