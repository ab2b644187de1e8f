/*
 * Works out the archive state shown when publishing one or more schedules. A single schedule keeps
 * its own zone and archive date. Several schedules use the supplied current zone and the latest
 * archive date, each converted from its own zone. The state counts as archived only while that
 * date is still in the future; otherwise ArchiveDate is now passed through ExtendToDay.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using NodaTime;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule
{
    public class Publisher
    {
        /// <summary>
        /// Initializes a new <see cref="Publisher"/> instance.
        /// </summary>
        /// <param name="shcedules">Collection of schedule which publish data for set.</param>
        /// <param name="clock">Clock for calculate current date and time.</param>
        /// <param name="currentTimeZone">Current timezone.</param>
        public Publisher(IReadOnlyCollection<Schedule> shcedules, IClock clock, DateTimeZone currentTimeZone)
        {
            LocalDateTime? archiveDate;
            if (shcedules.Count == 1)
            {
                var schedule = shcedules.Single();
                TimeZone = schedule.TimeZone;
                archiveDate = schedule.ArchiveDate;
            }
            else
            {
                TimeZone = currentTimeZone;
                // Max skips nulls and gives null when no schedule has an archive date.
                // InZoneStrictly throws for a local time that is skipped or ambiguous in its zone.
                // Example: 18:00 in UTC+2 becomes 16:00 in UTC.
                archiveDate = shcedules.Max(schedule =>
                {
                    if (!schedule.ArchiveDate.HasValue)
                    {
                        return (LocalDateTime?)null;
                    }
                    var archiveDateWithTimeZone = schedule.ArchiveDate.Value
                        .InZoneStrictly(schedule.TimeZone)
                        .WithZone(TimeZone);
                    return archiveDateWithTimeZone.LocalDateTime;
                });
            }

            var now = clock.GetCurrentInstant()
                .InZone(TimeZone)
                .LocalDateTime;

            // A null archiveDate compares false and takes the else branch.
            if (archiveDate > now)
            {
                IsArchive = true;
                ArchiveDate = archiveDate.Value;
            }
            else
            {
                ArchiveDate = now.ExtendToDay();
            }
        }

        public bool IsArchive { get; }

        public LocalDateTime ArchiveDate { get; }

        public DateTimeZone TimeZone { get; }
    }
}
