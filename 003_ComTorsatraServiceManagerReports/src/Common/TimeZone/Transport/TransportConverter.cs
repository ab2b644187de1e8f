/*
 * Maps NodaTime zones, local times and local date-times to and from their transport-layer
 * counterparts field by field. A null zone or an empty nullable date-time maps to null in both
 * directions.
 */
using System;
using NodaTime;
using TLDateTime = Com.Torsatra.ServiceManager.TransportLayer.TDateTime;
using TLLocalDateTime = Com.Torsatra.ServiceManager.TransportLayer.TLocalDateTime;
using TLLocalTime = Com.Torsatra.ServiceManager.TransportLayer.TLocalTime;
using TLTimezone = Com.Torsatra.ServiceManager.TransportLayer.TTimezone;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport
{
    public static class TransportConverter
    {
        public static DateTimeZone Create(this TLTimezone transport)
        {
            // The TZDB indexer throws for an id it does not know.
            return transport is null ? null : DateTimeZoneProviders.Tzdb[transport.id];
        }

        public static TLTimezone ConvertToTransport(this DateTimeZone timeZone)
        {
            return timeZone is null ? null : new TLTimezone
            {
                id = timeZone.Id
            };
        }

        public static LocalTime Create(this TLLocalTime transport)
        {
            // The nanosecond part is added after building from whole seconds, so hour 10, minute
            // 15, second 20 and nano 500000000 give 10:15:20.5. Out-of-range fields make the
            // constructor throw.
            return new LocalTime(transport.hour, transport.minute, transport.second).PlusNanoseconds(transport.nano);
        }

        public static TLLocalTime ConvertToTransport(this LocalTime time)
        {
            // The sbyte casts cannot overflow, because hour is at most 23 and minute and second at
            // most 59.
            return new TLLocalTime
            {
                hour = (sbyte)time.Hour,
                minute = (sbyte)time.Minute,
                second = (sbyte)time.Second,
                nano = time.NanosecondOfSecond
            };
        }

        /// <summary>
        /// The transport object is dereferenced directly, so a null throws; CreateNullable maps
        /// null to null instead.
        /// </summary>
        public static LocalDateTime Create(this TLLocalDateTime transport)
        {
            return new LocalDateTime(
                transport.year,
                transport.month,
                transport.day,
                transport.hour,
                transport.minute,
                transport.second).PlusNanoseconds(transport.nano);
        }

        public static LocalDateTime? CreateNullable(this TLLocalDateTime transport)
        {
            return transport is null ? null : transport.Create();
        }

        public static TLLocalDateTime ConvertToTransport(this LocalDateTime dateTime)
        {
            // Year stays int and month and day narrow to short, while the time fields are cast as
            // in the LocalTime overload.
            return new TLLocalDateTime
            {
                year = dateTime.Year,
                month = (short)dateTime.Month,
                day = (short)dateTime.Day,
                hour = (sbyte)dateTime.Hour,
                minute = (sbyte)dateTime.Minute,
                second = (sbyte)dateTime.Second,
                nano = dateTime.NanosecondOfSecond
            };
        }

        public static TLLocalDateTime ConvertToTransport(this LocalDateTime? dateTime)
        {
            // An empty nullable maps to a null transport object, the inverse of CreateNullable.
            return !dateTime.HasValue ? null : dateTime.Value.ConvertToTransport();
        }
    }
}
