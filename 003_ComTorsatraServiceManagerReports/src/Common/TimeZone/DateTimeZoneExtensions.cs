/*
 * NodaTime helpers that turn a TimeSpan into a fixed-offset zone, tell fixed zones apart from TZDB
 * zones, and build a short display name.
 */
using System;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone
{
    public static class DateTimeZoneExtensions
    {
        public static DateTimeZone ToDateTimeZone(this TimeSpan timeSpan)
        {
            return DateTimeZone.ForOffset(Offset.FromTimeSpan(timeSpan));
        }

        public static bool IsFixed(this DateTimeZone timeZone)
        {
            return !DateTimeZoneProviders.Tzdb.Ids.Contains(timeZone.Id);
        }

        public static string GetShortName(this DateTimeZone timeZone)
        {
            var now = SystemClock.Instance.GetCurrentInstant().InZone(timeZone);
            // Fixed zones are named by their current offset and other zones by the abbreviation in
            // force at this instant, so the text can change across daylight-saving transitions.
            return timeZone.IsFixed() ? $"{now.Offset:i}" : $"{now:%x}";
        }
    }
}
