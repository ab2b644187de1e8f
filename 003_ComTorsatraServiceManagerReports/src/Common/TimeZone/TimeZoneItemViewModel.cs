/*
 * A selectable time-zone entry built from a TZDB id. The constructor captures the offset and
 * display strings once, while ZonedNow and Now are read again from the system clock on every
 * access.
 */
using System;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone
{
    public class TimeZoneItemViewModel : ItemViewModel<string>
    {
        public TimeZoneItemViewModel(string id) : base(id)
        {
            var provider = DateTimeZoneProviders.Tzdb;
            // The TZDB indexer throws for an unknown id; TimeZoneViewModel filters ids with
            // GetZoneOrNull before building items.
            TimeZone = provider[id];
            Offset = ZonedNow.Offset.ToTimeSpan();
            var zoneName = TimeZone!.IsFixed() ? $"Offset/{id}" : id;
            // Value is the offset captured now in the "g" pattern, then the id, with "Offset/" in
            // front of it for fixed zones.
            Value = $"UTC{ZonedNow.Offset:g} {zoneName}";
            ShortName = TimeZone.GetShortName();
        }

        public DateTimeZone TimeZone { get; }

        public TimeSpan Offset { get; }

        public string ShortName { get; }

        public ZonedDateTime ZonedNow => SystemClock.Instance.GetCurrentInstant().InZone(TimeZone);

        public DateTime Now => ZonedNow.ToDateTimeUnspecified();
    }
}
