/*
 * Holds the date and time pickers and the time zone choice for a live tournament's start, and
 * combines them into one LocalDateTime truncated to the minute. Each change to the date, the time
 * or the zone re-validates and then, unless read-only, sends a
 * LiveTournamentStartScheduleChangedMessage with the start, the zone and whether any errors
 * remain. Validation rejects a start that cannot be placed in the zone, a start instant already
 * past (on Date), and a start less than five minutes away (on Time).
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using NodaTime;
using NodaTime.Extensions;
using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule
{
    internal class StartDateTimeLiveTournamentViewModel : BaseValidateViewModel
    {
        /// <summary>
        /// Used only by the Time check; for example, a start at 12:03 with now at 12:00 fails
        /// because 11:58 is before now.
        /// </summary>
        private const int minutesBeforeStart = 5;

        private readonly IMessenger messenger;
        /// <summary>
        /// StartDateTime uses only the calendar part of date and only the time of day of time.
        /// </summary>
        private DateTime date;
        private DateTime time;

        public StartDateTimeLiveTournamentViewModel(IMessenger messenger, IEnumerable<string> timeZoneIds)
        {
            this.messenger = messenger;
            TimeZoneViewModel = new TimeZoneViewModel(timeZoneIds, OnTimeZoneChanged);
        }

        public TimeZoneViewModel TimeZoneViewModel { get; }

        public DateTime Date
        {
            get { return date; }
            set
            {
                // Each picker re-validates the other field, because both errors depend on the
                // combined start. Validation runs before the message is sent, so the message's
                // validity flag reflects the update.
                SetPropertyValue(ref date, value);
                Validate("Time");
                DateTimeChanged();
            }
        }

        public DateTime Time
        {
            get { return time; }
            set
            {
                SetPropertyValue(ref time, value);
                Validate("Date");
                DateTimeChanged();
            }
        }

        public LocalDateTime StartDateTime
        {
            // The seconds are dropped; for example, a time of 14:30:45 gives a start at 14:30.
            get { return (Date.Date + Time.TimeOfDay).ToLocalDateTime().TruncateToMinute(); }
        }
        
        /// <summary>
        /// Read on every use, so validation and messages follow the current zone selection.
        /// </summary>
        private DateTimeZone TimeZone => TimeZoneViewModel.SelectedTimeZoneItem.TimeZone;

        /// <summary>
        /// A zone change can move the same local start to a different instant, so both fields are
        /// re-validated before the message is sent.
        /// </summary>
        private void OnTimeZoneChanged(DateTimeZone timeZone)
        {
            ValidateDateTime();
            DateTimeChanged();
        }

        public void SetDefault()
        {
            TimeZoneViewModel.SetDefault();
            // The default zone is selected first, so the start is initialised to the current local
            // date and time in that zone.
            var now = SystemClock.Instance.GetCurrentInstant().InZone(TimeZone);
            Date = now.Date.ToDateTimeUnspecified();
            // The time of day is stored as ticks since DateTime.MinValue, so only its TimeOfDay
            // part is meaningful.
            Time = new DateTime(now.TickOfDay);
        }

        public void SetDates(LocalDateTime startDate, DateTimeZone timeZone)
        {
            // The zone is selected before the date and time, so their validation runs against the
            // stored zone.
            TimeZoneViewModel.SelectedTimeZoneId = timeZone.Id;
            Date = startDate.Date.ToDateTimeUnspecified();
            Time = new DateTime(startDate.TickOfDay);
        }

        public void ClearDateTimeErrors()
        {
            ClearErrors("Date");
            ClearErrors("Time");
        }

        private void DateTimeChanged()
        {
            // A read-only schedule sends nothing, so it never triggers announcement validation.
            if (IsReadOnly)
                return;

            messenger?.Send(new LiveTournamentStartScheduleChangedMessage(StartDateTime, TimeZone, !HasErrors));
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName != "Date" && propertyName != "Time")
                yield break;

            ZonedDateTime startZonedDateTime;
            string error;
            // When the local start cannot be placed in the zone, only that error is returned and
            // the past-time checks are skipped.
            if (!StartDateTime.TryInZoneStrictly(TimeZone, out startZonedDateTime, out error))
            {
                yield return new ValidationError(error);
                yield break;
            }

            var instant = startZonedDateTime.ToInstant();
            var now = SystemClock.Instance.GetCurrentInstant();

            // Date fails only when the start is already past, while Time also fails within five
            // minutes, so a start three minutes ahead is an error on Time but not on Date.
            switch (propertyName)
            {
                case "Date":
                    if (instant < now)
                        yield return new ValidationError(Resources.TOURNAMENT_START_DATE_HAS_PASSED);
                    break;
                case "Time":
                    if (instant - Duration.FromMinutes(minutesBeforeStart) < now)
                        yield return new ValidationError(string.Format("Tournament start time has passed or there is less than {0} minutes left.", minutesBeforeStart));
                    break;
            }
        }

        private void ValidateDateTime()
        {
            Validate("Date");
            Validate("Time");
        }
    }
}
