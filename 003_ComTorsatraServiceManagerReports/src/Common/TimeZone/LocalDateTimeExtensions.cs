/*
 * LocalDateTime helpers for a non-throwing strict conversion into a zone, and for moving the time
 * part down to the minute or up to the last nanosecond of the minute or of the day.
 */
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone
{
    public static class LocalDateTimeExtensions
    {
        /// <summary>
        /// Returns false instead of throwing when the local time falls in a skipped gap or occurs
        /// twice at a transition. The error then holds the exception's ParamName, not its message,
        /// and any other exception still propagates.
        /// </summary>
        public static bool TryInZoneStrictly(
            this LocalDateTime localDateTime,
            DateTimeZone timeZone,
            out ZonedDateTime zonedDateTime,
            out string error)
        {
            try
            {
                zonedDateTime = localDateTime.InZoneStrictly(timeZone);
                error = null;
                return true;
            }
            catch (SkippedTimeException ex)
            {
                zonedDateTime = default;
                error = ex.ParamName;
                return false;
            }
            catch (AmbiguousTimeException ex)
            {
                zonedDateTime = default;
                error = ex.ParamName;
                return false;
            }
        }

        public static LocalDateTime TruncateToMinute(this LocalDateTime dateTime)
        {
            return dateTime.With(TimeAdjusters.TruncateToMinute);
        }

        public static LocalDateTime ExtendToDay(this LocalDateTime dateTime)
        {
            // Keeps the date and replaces the time with 23:59:59.999999999, so 10:15 becomes
            // 23:59:59.999999999 on the same day.
            return dateTime.With(_ => LocalTime.MaxValue);
        }

        public static LocalDateTime ExtendToMinute(this LocalDateTime dateTime)
        {
            return dateTime.With(LocalTimeExtensions.ExtendToMinute);
        }
    }
}
