/*
 * Base view model for publish settings on a set of schedules. The constructor takes the current
 * zone from the TimeZoneManager offset in minutes, then lets Publisher decide the starting archive
 * flag, date and zone. ArchiveDate is validated against the clock in that same zone. Toggling
 * IsArchive re-runs the check, because the rule depends on both values.
 */
using System;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Schedule.View
{
    public abstract class PublishViewModel : AsyncSaveViewModel
    {
        private readonly IClock clock;
        /// <summary>
        /// The single schedule's own zone, or the current zone when several are selected; derived
        /// classes read it.
        /// </summary>
        protected readonly DateTimeZone timeZone;
        private bool isArchive;
        private LocalDateTime archiveDate;

        protected PublishViewModel(
            IReadOnlyCollection<Schedule> schedules,
            IClock clock)
        {
            this.clock = clock;
            SelectedCount = schedules.Count;
            var tzOffsetInMinutes = TimeZoneManager.Instance.Offset;
            var dateTimeZone = DateTimeZoneExtensions.ToDateTimeZone(tzOffsetInMinutes);
            var publisher = new Publisher(schedules, clock, dateTimeZone);
            isArchive = publisher.IsArchive;
            archiveDate = publisher.ArchiveDate;
            timeZone = publisher.TimeZone;

            TimeZoneViewModel = new TimeZoneItemViewModel(timeZone.Id);
        }

        public int SelectedCount { get; }

        public bool IsArchive
        {
            get => isArchive;
            set
            {
                // Re-validation runs only when SetPropertyValue returns true.
                if (SetPropertyValue(ref isArchive, value))
                {
                    Validate(nameof(ArchiveDate));
                }
            }
        }

        public LocalDateTime ArchiveDate
        {
            get => archiveDate;
            set => SetPropertyValue(ref archiveDate, value);
        }


        public TimeZoneItemViewModel TimeZoneViewModel { get; }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == nameof(ArchiveDate))
            {
                var now = clock
                    .GetCurrentInstant()
                    .InZone(timeZone)
                    .LocalDateTime;
                // Fails only while archiving is on: with now at 10:00, an ArchiveDate of 09:30
                // gives the error, and turning IsArchive off clears it.
                if (IsArchive && ArchiveDate < now)
                {
                    yield return new ValidationError(
                        "Archive date must be greater than the current moment",
                        false);
                }
            }
        }
    }
}
