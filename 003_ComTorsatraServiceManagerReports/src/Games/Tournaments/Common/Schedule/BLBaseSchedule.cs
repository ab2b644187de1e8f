/*
 * Root of all tournament schedules. It holds the type id, time zone and starts count, and handles
 * their transport round trip. As an IFormattable it supports "S" for a single line, and "M" or "M"
 * followed by a number for multiple lines. Subclasses provide both renderings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    internal abstract class BLBaseSchedule : ITransportable<TBaseSchedule>, IBizObjectVerificator, IFormattable
    {
        protected const int timesToShowInSingleLine = 3;

        protected BLBaseSchedule(BLBaseGUID type)
        {
            Type = type;
        }

        protected BLBaseSchedule(TBaseSchedule transport)
        {
            Type = TLConverterBase.GetBaseGUID(transport.type);
            var provider = DateTimeZoneProviders.Tzdb;
            // The zone id is looked up in the TZDB provider, and an id it does not know makes the
            // indexer throw.
            TimeZone = provider[transport.timezone.id];
            StartsCount = transport.startsCount;
        }

        public BLBaseGUID Type { get; }

        public DateTimeZone TimeZone { get; set; }

        public int StartsCount { get; set; }

        public abstract TBaseSchedule CreateTransport();

        protected void InitTransport(TBaseSchedule transport)
        {
            transport.type = TLConverter.PrepareGuid(Type);
            transport.timezone = new TTimezone { id = TimeZone.Id };
            transport.startsCount = StartsCount;
        }

        public ICollection<string> Verify()
        {
            // Performs no checks and always returns an empty list.
            return new List<string>();
        }

        public override string ToString()
        {
            return ToString("S", null);
        }

        public string ToString(string format, IFormatProvider provider = null)
        {
            // A null or empty format falls back to the single-line form.
            if (string.IsNullOrEmpty(format))
                format = "S";

            // Only the first character is checked, case-insensitively. "M5" passes 5, and "M"
            // passes null. "Mx" fails to parse, falls through, and throws FormatException because
            // 'M' is not 'S'.
            if (format.ToUpperInvariant().First() == 'M')
            {
                var maxLinesString = new string(format.Skip(1).ToArray());
                if (string.IsNullOrEmpty(maxLinesString))
                    return ToMultipleLineString(null);

                if (int.TryParse(maxLinesString, out var maxLines))
                    return ToMultipleLineString(maxLines);
            }

            // Any format that starts with S or s is accepted, for example "Short".
            if (format.ToUpperInvariant().First() == 'S')
                return ToSingleLineString();

            throw new FormatException($"The {format} format string is not supported.");
        }

        protected abstract string ToSingleLineString();

        protected abstract string ToMultipleLineString(int? maxLines);
    }
}
