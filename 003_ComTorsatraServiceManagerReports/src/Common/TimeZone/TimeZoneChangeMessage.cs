using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone
{
    /// <summary>
    /// Sent when another time zone is chosen for an editor's dates.
    /// </summary>
    public class TimeZoneChangeMessage
    {
        public TimeZoneChangeMessage(DateTimeZone timeZone)
        {
            TimeZone = timeZone;
        }

        public DateTimeZone TimeZone { get; }
    }
}
