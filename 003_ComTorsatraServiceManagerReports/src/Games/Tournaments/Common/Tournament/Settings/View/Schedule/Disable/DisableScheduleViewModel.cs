/*
 * Holds the editable 'disable schedule' settings of a periodical schedule: never stop, stop at a
 * finish date-time, or stop after a maximum number of starts. Init copies these settings from a
 * BLBasePeriodicalSchedule and Save writes them back, converting the finish time in the time zone
 * last received by message. Messages about the time zone, first start dates, repeat edits and the
 * timeline feed the shared state in timeZone, firstStartDate and isTimelineError. Each change
 * revalidates FinishDate and MaxStarts and broadcasts a DisableScheduleChangedMessage carrying the
 * overall validity. A TimelineChangedMessage with no start dates puts the timeline error on the
 * enabled fields until the next value, type or repeat change clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Mvvm;
using NodaTime;
using NodaTime.Extensions;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Notification;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Timeline;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Disable
{
    internal class DisableScheduleViewModel : BaseValidateViewModel
    {
        private readonly IMessenger messenger;

        private DateTime finishDate;
        private DateTime finishDateTime;
        /// <summary>
        /// Earliest start taken from the last StartScheduleChangedMessage. It is null when that
        /// message was invalid or had no dates, and validation then skips the start-date
        /// comparison.
        /// </summary>
        private LocalDateTime? firstStartDate;
        private bool isFinishDate;
        private bool isMaxStarts;
        private bool isNever;
        /// <summary>
        /// Set by OnTimelineChanged and cleared by OnValueChanged. While it is true, whichever mode
        /// field is enabled carries TIMELINE_ERROR.
        /// </summary>
        private bool isTimelineError;
        private int maxStarts;
        /// <summary>
        /// Assigned only in OnTimeZoneChanged. Save and FinishDate validation convert with it, so a
        /// TimeZoneChangeMessage is expected before either one runs with a finish date enabled.
        /// </summary>
        private DateTimeZone timeZone;
        private string timeZoneString;

        private string timeZoneTooltip;
        private string startsLeft;
        private bool visible;

        /// <summary>
        /// Inclusive upper bound checked in validation: a finish in year 2101 is rejected, and one
        /// in 2100 passes.
        /// </summary>
        private const int maxFinishDateYear = 2100;

        private const string TIMELINE_ERROR =
            "No new tournaments will be created because the schedule will be disabled before the start date of the first tournament.\n" +
            "Please correct 'Disable schedule' settings.";


        public DisableScheduleViewModel(IMessenger messenger)
        {
            this.messenger = messenger;

            this.messenger.Register<TimeZoneChangeMessage>(this, OnTimeZoneChanged);
            // Because of the Periodical token, only start messages sent with that token reach
            // OnStartChanged, as PeriodicalStartDateTimeViewModel sends them.
            this.messenger.Register<StartScheduleChangedMessage>(this, SchedulePeriodTypes.Periodical, OnStartChanged);
            this.messenger.Register<RepeatScheduleChangedMessage>(this, OnRepeatChanged);
            this.messenger.Register<TimelineChangedMessage>(this, OnTimelineChanged);

            TypeChangedCommand = new DelegateCommand(OnTypeChanged);
            ValueChangedCommand = new DelegateCommand(OnValueChanged);
        }

        public ICommand TypeChangedCommand { get; }
        public ICommand ValueChangedCommand { get; }

        public bool Visible
        {
            get { return visible; }
            set { SetPropertyValue(ref visible, value); }
        }

        public bool IsFinishDate
        {
            get { return isFinishDate; }
            set { SetPropertyValue(ref isFinishDate, value); }
        }

        public string TimeZoneString
        {
            get { return timeZoneString; }
            set { SetPropertyValue(ref timeZoneString, value); }
        }

        public string TimeZoneTooltip
        {
            get { return timeZoneTooltip; }
            set { SetPropertyValue(ref timeZoneTooltip, value); }
        }

        public bool IsMaxStarts
        {
            get { return isMaxStarts; }
            set { SetPropertyValue(ref isMaxStarts, value); }
        }

        public bool IsNever
        {
            get { return isNever; }
            set { SetPropertyValue(ref isNever, value); }
        }

        public DateTime FinishDate
        {
            get { return finishDate; }
            set
            {
                // Keeps the time part already held in FinishDateTime. Picking a new day while
                // FinishDateTime holds 14:30 stores that day at 14:30, and FinishDateTime then
                // echoes it back, so finishDate also ends up carrying 14:30.
                if (SetPropertyValue(ref finishDate, value))
                {
                    FinishDateTime = value.Date + FinishDateTime.TimeOfDay;
                }
            }
        }

        public DateTime FinishDateTime
        {
            get { return finishDateTime; }
            set
            {
                // Mirrors the full value into FinishDate. The echo from FinishDate rebuilds the
                // same date plus time, so the round trip stops once SetPropertyValue reports no
                // change.
                if (SetPropertyValue(ref finishDateTime, value))
                {
                    FinishDate = value;
                }
            }
        }

        public int MaxStarts
        {
            get { return maxStarts; }
            set { SetPropertyValue(ref maxStarts, value); }
        }

        public string StartsLeft
        {
            get { return startsLeft; }
            set { SetPropertyValue(ref startsLeft, value); }
        }

        /// <summary>
        /// Defaults are a finish on the day after today in UTC, a single start and no disabling.
        /// The finish and max values are still filled in, so switching mode later shows them.
        /// </summary>
        public void SetDefault()
        {
            FinishDateTime = TimeZoneManager.Instance.GetUtcToday().AddDays(1).ExtentsToDays();
            MaxStarts = 1;
            IsNever = true;
        }

        public void Init(BLBasePeriodicalSchedule schedule, bool isReadOnly)
        {
            IsReadOnly = isReadOnly;
            // The flags follow the stored values, and IsNever is set only when neither a finish
            // date nor a max start count is stored.
            IsFinishDate = schedule.FinishDate != null;
            IsMaxStarts = schedule.MaxStarts != null;
            IsNever = schedule.FinishDate == null && schedule.MaxStarts == null;
            // When no finish date is stored, FinishDateTime keeps its current value, such as the
            // one from SetDefault.
            if (schedule.FinishDate != null)
            {
                FinishDateTime = schedule.FinishDate.Value.ToDateTimeUnspecified().ExtendsToMinutes();
            }

            if (schedule.MaxStarts != null)
            {
                MaxStarts = schedule.MaxStarts.Value;

                // Remaining starts: MaxStarts 5 with 3 starts done shows "(2 left)", and 5 or more
                // done shows "(finished)".
                int startsLeftInt = MaxStarts - schedule.StartsCount;
                StartsLeft = startsLeftInt > 0 ? string.Format("({0} left)", startsLeftInt) : "(finished)";
            }
        }

        public void Save(BLBasePeriodicalSchedule schedule)
        {
            // Only the checked modes are stored and the other becomes null. The finish time is
            // interpreted in timeZone.
            schedule.FinishDate = !isFinishDate ? (ZonedDateTime?)null : FinishDateTime.ToLocalDateTime().InZoneStrictly(timeZone);
            schedule.MaxStarts = !isMaxStarts ? (int?)null : maxStarts;
        }

        private void OnTimeZoneChanged(TimeZoneChangeMessage message)
        {
            timeZone = message.TimeZone;
            TimeZoneItemViewModel model = new TimeZoneItemViewModel(message.TimeZone.Id);

            TimeZoneString = model.ShortName;
            TimeZoneTooltip = model.Value;
        }

        private void OnStartChanged(StartScheduleChangedMessage message)
        {
            // Uses the earliest of the sent start dates. An invalid or empty message clears it, so
            // validation skips the start comparison.
            firstStartDate = !message.IsValid || message.StartDates.IsEmpty() ? (LocalDateTime?)null : message.StartDates.Min();
            OnValueChanged();
        }

        private void OnTypeChanged()
        {
            OnValueChanged();
        }

        private void OnRepeatChanged(RepeatScheduleChangedMessage message)
        {
            // This only clears a pending timeline error; otherwise a repeat edit leaves the
            // disable state alone.
            if (isTimelineError)
            {
                OnValueChanged();
            }
        }

        private void OnValueChanged()
        {
            // Any edit clears the timeline error before revalidating, because the timeline check
            // has to flag it again for the new values.
            isTimelineError = false;
            SendChangedMessage();
        }

        private void OnTimelineChanged(TimelineChangedMessage message)
        {
            // Flags an error only when the timeline is not marked as changed and yields no start
            // dates. Returning while the flag is already set ends a cycle: the
            // DisableScheduleChangedMessage sent below makes PeriodicalStartDateTimeViewModel
            // refresh, and it may send another empty TimelineChangedMessage.
            if (isTimelineError || message.IsChanged || message.StartDates.Count > 0)
            {
                return;
            }

            isTimelineError = true;
            SendChangedMessage();
        }

        private void SendChangedMessage()
        {
            // Both fields are validated on every change, since the start date and the timeline
            // error affect both. Listeners then receive the combined validity.
            Validate(ExtractPropertyName(() => FinishDate));
            Validate(ExtractPropertyName(() => MaxStarts));
            messenger.Send(new DisableScheduleChangedMessage(!HasErrors));
        }

        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            // A hidden editor reports no errors, so it always broadcasts as valid.
            if (!Visible)
            {
                yield break;
            }

            if (propertyName == ExtractPropertyName(() => FinishDate) && IsFinishDate)
            {
                // If the local finish time can't be placed in timeZone, that message is the only
                // error reported, because the checks below need finishZonedDate.
                if (!FinishDate.ToLocalDateTime().TryInZoneStrictly(timeZone, out ZonedDateTime finishZonedDate, out string errorMessage))
                {
                    yield return new ValidationError(errorMessage);
                    yield break;
                }

                if (FinishDate.Year > maxFinishDateYear)
                {
                    yield return new ValidationError(
                        string.Format("Finish date year must be less than or equal to {0}", maxFinishDateYear));
                }

                // && binds tighter than ||. The error appears when the finish is at or before the
                // first start (10:00 against 10:00 on the same day counts), or when the finish
                // instant is not after now, even with no start date known.
                if (firstStartDate != null && FinishDate.ToLocalDateTime() <= firstStartDate ||
                    finishZonedDate.ToInstant() <= SystemClock.Instance.GetCurrentInstant())
                {
                    yield return new ValidationError("Must be greater than the schedule start date and the current moment");
                }

                if (isTimelineError)
                {
                    yield return new ValidationError(TIMELINE_ERROR);
                }
            }

            if (propertyName == ExtractPropertyName(() => MaxStarts) && IsMaxStarts)
            {
                // A count of zero is rejected.
                if (MaxStarts == 0)
                {
                    yield return new ValidationError(Resources.VALUE_MUST_BE_POSITIVE);
                }
                // The timeline error is repeated here so the max-starts field also shows it when
                // that mode is active.
                if (isTimelineError)
                {
                    yield return new ValidationError(TIMELINE_ERROR);
                }
            }
        }
    }
}
