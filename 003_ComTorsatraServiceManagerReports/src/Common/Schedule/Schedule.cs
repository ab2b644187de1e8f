using Com.Torsatra.ServiceManager.General;
using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using NodaTime;
using NodaTime.Text;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule
{
    /// <summary>
    /// Represent the Publish schedule.
    /// </summary>
    public class Schedule
    {
        /// <summary>
        /// Initializes a new <see cref="Schedule"/> instance.
        /// </summary>
        /// <param name="publishDate">Date then publish data.</param>
        /// <param name="archiveDate">Date for hide data.</param>
        /// <param name="timeZone">Timezone of the dates.</param>
        public Schedule(LocalDateTime publishDate, LocalDateTime? archiveDate, DateTimeZone timeZone)
        {
            // Publish is rounded down and archive up to whole minutes, so the check below compares
            // minute-aligned values.
            PublishDate = publishDate.TruncateToMinute();
            ArchiveDate = archiveDate?.ExtendToMinute();
            // Does not throw when there is no archive date, because comparison with null is false.
            if (ArchiveDate < PublishDate)
            {
                throw new TorsatraException(
                    string.Format(
                        "Archive date {0} must be greater than Publish date {1}",
                        archiveDate,
                        PublishDate
                    )
                );
            }
            TimeZone = timeZone ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// Date and time on which data become available.
        /// </summary>
        public LocalDateTime PublishDate { get; }

        /// <summary>
        /// Date and time on which data become unavailable.
        /// </summary>
        /// <remarks>
        /// Null mean that data are always available.
        /// </remarks>
        public LocalDateTime? ArchiveDate { get; }

        /// <summary>
        /// Timezone
        /// </summary>
        public DateTimeZone TimeZone { get; }
    }
}
