/*
 * Tests how a Publisher picks its zone and archive date from schedules, how NodaTime dates, times
 * and zones convert to their transport types and back, and how the time zone view model lists and
 * selects zones. A FixedClock pins the current instant, so the archive checks always see noon on 1
 * June in London. The zones come from the TZDB provider of NodaTime.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

using NodaTime;
using NodaTime.TimeZones;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports
{
    public class ScheduleAndTimeZoneTests
    {
        /// <summary>
        /// An IClock that always returns the instant it was built with, so Publisher sees the same
        /// moment on every read.
        /// </summary>
        private sealed class FixedClock : IClock
        {
            private readonly Instant now;

            public FixedClock(Instant now)
            {
                this.now = now;
            }

            public Instant GetCurrentInstant() => now;
        }

        private static readonly DateTimeZone London = DateTimeZoneProviders.Tzdb["Europe/London"];

        private static readonly DateTimeZone Tokyo = DateTimeZoneProviders.Tzdb["Asia/Tokyo"];

        [Fact]
        public void PublisherTakesOneZoneAndTheLatestFutureArchiveDate()
        {
            // Noon in London on 1 June 2026 (BST, UTC+1).
            var clock = new FixedClock(Instant.FromUtc(2026, 6, 1, 11, 0));
            // The London schedule archives at 12:00 on 10 June; the Tokyo one archives at 00:30 on
            // 11 June in Tokyo time.
            var london = new Schedule(new LocalDateTime(2026, 5, 1, 10, 0, 30), new LocalDateTime(2026, 6, 10, 12, 0), London);
            var tokyo = new Schedule(new LocalDateTime(2026, 5, 1, 10, 0), new LocalDateTime(2026, 6, 11, 0, 30), Tokyo);

            // With a single schedule the publisher takes that schedule's zone (Tokyo), not the
            // zone given as its third argument. Its archive date is filled to the last nanosecond
            // of that minute, 00:30:59.999999999.
            var single = new Publisher(new[] { tokyo }, clock, London);
            Assert.Same(Tokyo, single.TimeZone);
            Assert.True(single.IsArchive);
            Assert.Equal(new LocalDateTime(2026, 6, 11, 0, 30, 59).PlusNanoseconds(999999999), single.ArchiveDate);

            // 11 June 00:30 in Tokyo is 10 June 16:30 in London, later than 12:00 there.
            var both = new Publisher(new[] { london, tokyo }, clock, London);
            // With schedules in two zones the third argument's zone is used, and the Tokyo date
            // converted into it is the later one.
            Assert.Same(London, both.TimeZone);
            Assert.Equal(new LocalDateTime(2026, 6, 10, 16, 30, 59).PlusNanoseconds(999999999), both.ArchiveDate);

            // A past or missing archive date is no archiving; the date offered is the end of today.
            var past = new Publisher(new[] { new Schedule(new LocalDateTime(2026, 5, 1, 10, 0), null, London) }, clock, London);
            Assert.False(past.IsArchive);
            // The end of today is 1 June at LocalTime.MaxValue in London.
            Assert.Equal(new LocalDateTime(2026, 6, 1, 0, 0).With(_ => LocalTime.MaxValue), past.ArchiveDate);

            // An archive date earlier than the start throws TorsatraException, and a null zone
            // throws ArgumentNullException.
            Assert.Throws<TorsatraException>(() => new Schedule(new LocalDateTime(2026, 5, 2, 10, 0), new LocalDateTime(2026, 5, 1, 10, 0), London));
            Assert.Throws<ArgumentNullException>(() => new Schedule(new LocalDateTime(2026, 5, 1, 10, 0), null, null));
        }

        [Fact]
        public void TimeZonesAndLocalTimesGoToTheirTransportsAndBack()
        {
            // The moment 23:59:58 on 31 December, plus nanoseconds, checks that every field and
            // the sub-second part survive the round trip.
            var dateTime = new LocalDateTime(2026, 12, 31, 23, 59, 58).PlusNanoseconds(123456789);
            var transport = dateTime.ConvertToTransport();
            // The transport fields have narrow types: month is short, minute is sbyte and nano is
            // an int.
            Assert.Equal((2026, (short)12, (sbyte)59, 123456789), (transport.year, transport.month, transport.minute, transport.nano));
            Assert.Equal(dateTime, transport.Create());
            // A null value maps to null in both directions.
            Assert.Null(((LocalDateTime?)null).ConvertToTransport());
            Assert.Null(((TLocalDateTime)null).CreateNullable());

            var time = new LocalTime(7, 5, 3).PlusNanoseconds(42);
            Assert.Equal(time, time.ConvertToTransport().Create());
            Assert.Same(Tokyo, Tokyo.ConvertToTransport().Create());
            Assert.Null(((TTimezone)null).Create());
            // An unknown zone id throws DateTimeZoneNotFoundException, and month 13 throws
            // ArgumentOutOfRangeException when the date is built.
            Assert.Throws<DateTimeZoneNotFoundException>(() => new TTimezone { id = "Nowhere/City" }.Create());
            Assert.Throws<ArgumentOutOfRangeException>(() => new TLocalDateTime { year = 2026, month = 13, day = 1 }.Create());

            // 01:30 on the last Sunday of March does not exist in London.
            Assert.False(new LocalDateTime(2026, 3, 29, 1, 30).TryInZoneStrictly(London, out _, out _));
            // 02:30 falls after the spring-forward gap, so it maps to exactly one instant, at the
            // summer offset of +1.
            Assert.True(new LocalDateTime(2026, 3, 29, 2, 30).TryInZoneStrictly(London, out var zoned, out _));
            Assert.Equal(Offset.FromHours(1), zoned.Offset);
            // IsFixed is true for a fixed-offset zone and false for London, which has transitions.
            Assert.True(DateTimeZone.ForOffset(Offset.FromHours(3)).IsFixed());
            Assert.False(London.IsFixed());
        }

        [Fact]
        public void TimeZoneListKeepsKnownZonesByOffsetAndReportsChanges()
        {
            var changes = new List<DateTimeZone>();
            // The unknown id is dropped. The rest are ordered by offset, so London comes before
            // Tokyo (+9) whatever order they were given in, and each label starts with the offset
            // and then the id.
            var viewModel = new TimeZoneViewModel(new[] { "Asia/Tokyo", "Nowhere/City", "Europe/London" }, changes.Add);

            Assert.Equal(new[] { "Europe/London", "Asia/Tokyo" }, viewModel.TimeZoneList.Select(item => item.Key));
            Assert.StartsWith("UTC+09 Asia/Tokyo", viewModel.TimeZoneList[1].Value);

            // Setting the same id twice reports one change only. An unknown id reports null and
            // clears SelectedTimeZoneItem.
            viewModel.SelectedTimeZoneId = "Asia/Tokyo";
            viewModel.SelectedTimeZoneId = "Asia/Tokyo";
            viewModel.SelectedTimeZoneId = "Nowhere/City";
            Assert.Equal(new[] { Tokyo, null }, changes);
            Assert.Null(viewModel.SelectedTimeZoneItem);
        }
    }
}
