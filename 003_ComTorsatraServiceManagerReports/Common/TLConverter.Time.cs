using System;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;
using NodaTime;
using NodaTime.Text;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// Conversions of instants, dates, times of day and whole-number ranges.
    /// </summary>
    public static partial class TLConverter
    {
        /// <summary>
        /// The server's date and time, which is UTC, as an instant.
        /// </summary>
        public static Instant GetInstant(DateTime dateTime)
        {
            return Instant.FromDateTimeUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc));
        }

        public static Instant GetInstant(DateTime? dateTime)
        {
            return GetInstant(dateTime.Value);
        }

        /// <summary>
        /// An instant as the server's UTC date and time.
        /// </summary>
        public static DateTime PrepareDateTime(Instant instant)
        {
            return instant.ToDateTimeUtc();
        }

        /// <summary>
        /// An instant written as ISO text (e.g. 2024-03-05T10:00:00Z); the result tells whether the
        /// text was one.
        /// </summary>
        public static ParseResult<Instant> ParseInstant(string text)
        {
            return InstantPattern.ExtendedIso.Parse(text);
        }

        public static LocalDate GetLocalDate(TLocalDateTime date)
        {
            return new LocalDate(date.year, date.month, date.day);
        }

        /// <summary>
        /// A date as a local date and time at its midnight.
        /// </summary>
        public static TLocalDateTime PrepareDate(LocalDate date)
        {
            return new TLocalDateTime { year = date.Year, month = (short)date.Month, day = (short)date.Day };
        }

        public static LocalTime GetLocalTime(TLocalTime time)
        {
            return new LocalTime(time.hour, time.minute, time.second);
        }

        public static TLocalTime PrepareTime(LocalTime time)
        {
            return new TLocalTime { hour = (sbyte)time.Hour, minute = (sbyte)time.Minute, second = (sbyte)time.Second };
        }

        /// <summary>
        /// A range of whole numbers; an unset end stays open.
        /// </summary>
        public static BLIntRangeFilter GetIntRange(TIntRange range)
        {
            return new BLIntRangeFilter(range.from, range.to);
        }
    }
}
