/*
 * Converts a DateTime, treated as UTC whatever its Kind, to local time in a NodaTime zone,
 * returned with Unspecified kind.
 */
using System;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule
{
    public static class DateTimeZoneExtensions
    {
        public static DateTime FromUtc(this DateTimeZone zone, DateTime dateTime)
        {
            return Instant.FromDateTimeUtc(DateTime.SpecifyKind(dateTime, DateTimeKind.Utc)).InZone(zone).ToDateTimeUnspecified();
        }
    }
}
