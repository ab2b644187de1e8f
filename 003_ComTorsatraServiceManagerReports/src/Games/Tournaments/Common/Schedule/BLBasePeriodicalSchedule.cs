/*
 * Base for schedules that repeat at set start times from a start date, optionally ending at a
 * finish date or after a maximum number of starts. The transport constructor lets the base
 * constructor set TimeZone first, then converts the finish instant into that zone. InitTransport
 * works the other way, filling the base fields before these. For text output the start times are
 * sorted, and subclasses supply the periodicity phrase.
 */
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.TransportLayer;

using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    internal abstract class BLBasePeriodicalSchedule : BLBaseSchedule
    {
        protected BLBasePeriodicalSchedule(BLBaseGUID type) : base(type)
        {
        }

        protected BLBasePeriodicalSchedule(TBasePeriodicalSchedule transport) : base(transport)
        {
            if (transport.finishDate != null)
                FinishDate = TLConverter.GetInstant(transport.finishDate).InZone(TimeZone);
            MaxStarts = transport.maxStarts;
            StartDate = TLConverter.GetLocalDate(transport.startDate);
            // transport.startTimes must not be null, and its order is kept in the list.
            StartTimes = transport.startTimes.Select(TLConverter.GetLocalTime).ToList();
        }

        public ZonedDateTime? FinishDate { get; set; }

        public int? MaxStarts { get; set; }

        public LocalDate StartDate { get; set; }

        public ICollection<LocalTime> StartTimes { get; set; }

        protected void InitTransport(TBasePeriodicalSchedule transport)
        {
            base.InitTransport(transport);
            // A null FinishDate leaves the transport's finishDate as it was.
            if (FinishDate != null)
                transport.finishDate = TLConverter.PrepareDateTime(FinishDate.Value.ToInstant());
            transport.maxStarts = MaxStarts;
            transport.startDate = TLConverter.PrepareDate(StartDate);
            transport.startTimes = StartTimes.Select(TLConverter.PrepareTime).ToArray();
        }

        protected override string ToSingleLineString()
        {
            // For example, times 18:00, 09:00, 12:00 and 15:00 give "09:00, 12:00, 15:00...",
            // followed by the zone short name and the periodicity.
            var startTimes = StartTimes.OrderBy(time => time)
                .Take(timesToShowInSingleLine)
                .Select(time => $"{time:HH:mm}");
            var startTimesValue = string.Join(", ", startTimes);
            var continuation = StartTimes.Count > timesToShowInSingleLine ? "..." : string.Empty;
            var timeZone = TimeZone.GetShortName();
            var periodicity = FormatPeriodicity();
            return startTimesValue + continuation + " " + timeZone + " " + periodicity;
        }

        protected override string ToMultipleLineString(int? maxLines)
        {
            // Lists every start time in order on the first line with the zone, and puts the
            // periodicity on the second line.
            var startTimes = StartTimes.OrderBy(time => time)
                .Select(time => $"{time:HH:mm}");
            var startTimesValue = string.Join(", ", startTimes);
            var timeZone = TimeZone.GetShortName();
            var periodicity = FormatPeriodicity();
            return startTimesValue + " " + timeZone + System.Environment.NewLine + periodicity;
        }

        protected abstract string FormatPeriodicity();
    }
}
