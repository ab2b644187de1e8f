/*
 * Edits how long before a live tournament's start it is announced, whether it announces
 * immediately, and the completed period, keeping each duration as a count plus a unit picked from
 * a combo list. It listens on the messenger for start-schedule changes and caches the start date
 * and time zone, so the announce period can be checked against the current time. Callers set the
 * tournament setting first, then Init copies its periods into the fields and Save writes them
 * back. Validation warns when the announce moment has already passed and reports an error when
 * either period is zero.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using DevExpress.Mvvm;
using NodaTime;
using NodaTime.Extensions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule
{
    internal class AnnouncementLiveTournamentViewModel:BaseValidateViewModel
    {
        /// <summary>
        /// When true, ValidateProperty skips the past-announcement warning, but the zero-period
        /// error still applies.
        /// </summary>
        private bool announceImmediately;
        /// <summary>
        /// Each duration is split into a count and a nullable unit, and a null unit makes the
        /// combined period TimeSpan.Zero.
        /// </summary>
        private PeriodType? announcePeriodType;
        private int announcePeriodValue;
        private PeriodType? completedPeriodType;
        private int completedPeriodValue;
        /// <summary>
        /// Set only by OnStartDateChanged, so until a message arrives it is null and ValidatePeriod
        /// passes without checking.
        /// </summary>
        private DateTimeZone timeZone;
        private ObservableCollection<ItemViewModel<PeriodType>> periodTypeList;
        private LocalDateTime? startDate;
        /// <summary>
        /// Shared with the parent schedule view model, and it must be set through
        /// SetTournamentSetting before Init or Save, which both dereference it.
        /// </summary>
        private BLBaseTournamentSetting tournamentSetting;

        public AnnouncementLiveTournamentViewModel(IMessenger messenger)
        {
            // Registration makes this instance receive every start-schedule message sent on the
            // same messenger, including those from the sibling start-date view model.
            messenger.Register<LiveTournamentStartScheduleChangedMessage>(this, OnStartDateChanged);
        }

        public ObservableCollection<ItemViewModel<PeriodType>> PeriodTypeList
        {
            get { return periodTypeList; }
            set { SetPropertyValue(ref periodTypeList, value); }
        }

        public int AnnouncePeriodValue
        {
            get { return announcePeriodValue; }
            set { SetPropertyValue(ref announcePeriodValue, value); }
        }

        public PeriodType? AnnouncePeriodType
        {
            get { return announcePeriodType; }
            set
            {
                // The error is reported against AnnouncePeriodValue, not the unit, so a unit
                // change re-validates the value field.
                if (SetPropertyValue(ref announcePeriodType, value)) OnAnnouncePeriodTypeChanged();
            }
        }

        public bool AnnounceImmediately
        {
            get { return announceImmediately; }
            set
            {
                // Toggling this turns the past-announcement warning on or off, so the value field
                // is re-validated.
                if (SetPropertyValue(ref announceImmediately, value)) OnAnnounceImmediatelyChanged();
            }
        }

        public int CompletedPeriodValue
        {
            get { return completedPeriodValue; }
            set { SetPropertyValue(ref completedPeriodValue, value); }
        }

        public PeriodType? CompletedPeriodType
        {
            get { return completedPeriodType; }
            set
            {
                if (SetPropertyValue(ref completedPeriodType, value)) OnCompletedPeriodTypeChanged();
            }
        }

        /// <summary>
        /// With no unit the period reads as zero whatever the count is; for example, count 5 with a
        /// null unit gives TimeSpan.Zero and triggers the cannot-be-null error. The setter splits a
        /// span into a count and a unit through ParsePeriod.
        /// </summary>
        private TimeSpan AnnouncePeriod
        {
            get { return AnnouncePeriodType != null ? PeriodTypesConverter.GetPeriod(AnnouncePeriodValue, ((PeriodType)AnnouncePeriodType)) : TimeSpan.Zero; }
            set
            {
                // The count is assigned before the unit, so the validation triggered by a unit
                // change already sees the new count.
                var valueByPeriodType = PeriodTypesConverter.ParsePeriod(value);
                AnnouncePeriodValue = valueByPeriodType.Item1;
                AnnouncePeriodType = valueByPeriodType.Item2;
            }
        }

        /// <summary>
        /// Works like AnnouncePeriod: a null unit reads as zero, and the setter splits the span
        /// into count and unit.
        /// </summary>
        private TimeSpan CompletedPeriod
        {
            get { return CompletedPeriodType != null ? PeriodTypesConverter.GetPeriod(CompletedPeriodValue, ((PeriodType)CompletedPeriodType)) : TimeSpan.Zero; }
            set
            {
                var valueByPeriodType = PeriodTypesConverter.ParsePeriod(value);
                CompletedPeriodValue = valueByPeriodType.Item1;
                CompletedPeriodType = valueByPeriodType.Item2;
            }
        }

        /// <summary>
        /// Only copies the read-only flag and fills the unit combo from
        /// PeriodTypesConverter.MinuteHourDayWeekMonthDictionary; the period values come from Init
        /// or SetDefault.
        /// </summary>
        public void Load(LiveTournamentSettingBean bean)
        {
            IsReadOnly = bean.IsReadOnly;
            PeriodTypeList = ComboUtils.GetItemViewModels(PeriodTypesConverter.MinuteHourDayWeekMonthDictionary);
        }

        /// <summary>
        /// A new tournament starts with an announce count of 1 in days and a completed count of 3
        /// in hours, and each unit assignment re-validates its value field.
        /// </summary>
        public void SetDefault()
        {
            AnnouncePeriodValue = 1;
            AnnouncePeriodType = PeriodType.Day;
            CompletedPeriodValue = 3;
            CompletedPeriodType = PeriodType.Hour;
        }

        /// <summary>
        /// Reads tournamentSetting, so SetTournamentSetting must run first; each stored span is
        /// split into a count and a unit through the period setters.
        /// </summary>
        public void Init()
        {
            AnnouncePeriod = tournamentSetting.AnnouncePeriod;
            AnnounceImmediately = tournamentSetting.AnnounceForFirst;
            CompletedPeriod = tournamentSetting.CompletePeriod;
        }

        public void SetTournamentSetting(BLBaseTournamentSetting setting)
        {
            tournamentSetting = setting;
        }

        /// <summary>
        /// Writes the combined spans back, so a null unit saves TimeSpan.Zero.
        /// </summary>
        public void Save()
        {
            tournamentSetting.AnnouncePeriod = AnnouncePeriod;
            tournamentSetting.AnnounceForFirst = AnnounceImmediately;
            tournamentSetting.CompletePeriod = CompletedPeriod;
        }

        private void OnAnnouncePeriodTypeChanged()
        {
            Validate("AnnouncePeriodValue");
        }

        private void OnAnnounceImmediatelyChanged()
        {
            Validate("AnnouncePeriodValue");
        }

        private void OnCompletedPeriodTypeChanged()
        {
            Validate("CompletedPeriodValue");
        }

        /// <summary>
        /// A start the sender marks invalid clears startDate, so ValidatePeriod skips the past-time
        /// check instead of comparing against a rejected date.
        /// </summary>
        private void OnStartDateChanged(LiveTournamentStartScheduleChangedMessage message)
        {
            startDate = !message.IsValid
                ? (LocalDateTime ? )null
                : message.StartDate;

            timeZone = message.TimeZone;
            Validate("AnnouncePeriodValue");
        }

        /// <summary>
        /// Runs for one property name at a time, and AnnouncePeriodValue can yield both a warning
        /// and an error in one pass.
        /// </summary>
        protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
        {
            if (propertyName == "AnnouncePeriodValue")
            {
                string errorText;
                if (!AnnounceImmediately && !ValidatePeriod(AnnouncePeriod, Resources.ANNOUNCMENT_ONLYONCE_UNCORRECT_MESSAGE, out errorText))
                {
                    yield return new ValidationError(ErrorType.Warning, errorText);
                }

                // Checked regardless of AnnounceImmediately, so a zero announce period is always
                // an error.
                if (AnnouncePeriod == TimeSpan.Zero)
                {
                    yield return new ValidationError(Resources.ANNOUNCE_PERIOD_VALUE_CANNOT_BE_NULL);
                }
            }

            if (propertyName == "CompletedPeriodValue" && CompletedPeriod == TimeSpan.Zero)
            {
                yield return new ValidationError(Resources.COMPLETED_PERIOD_VALUE_CANNOT_BE_NULL);
            }
        }

        /// <summary>
        /// Without a known zone or start it returns true with an empty message. Otherwise it
        /// subtracts the period from the local start and compares the result with now in the same
        /// zone. For example, start 20:00, period 3 hours and now 18:00 give an announce time of
        /// 17:00, which is not after now, so the message is formatted with 17:00, the zone's short
        /// name, and 0 days, 1 hour, 0 minutes elapsed.
        /// </summary>
        private bool ValidatePeriod(TimeSpan period, string format, out string errorText)
        {
            if (timeZone == null || startDate == null)
            {
                errorText = string.Empty;
                return true;
            }

            var announceDateTime = ((LocalDateTime)startDate) - Period.FromTicks(period.Ticks);
            // Now is taken as a local time in the tournament's zone, so both sides of the
            // comparison are local times in that zone.
            LocalDateTime now = SystemClock.Instance.GetCurrentInstant().InZone(timeZone).LocalDateTime;
            if (announceDateTime <= now)
            {
                // A null short name becomes an empty string in the message.
                var timeZoneTitle = timeZone.GetShortName() ?? "";
                var interval = now - announceDateTime;
                errorText = string.Format(format, announceDateTime, timeZoneTitle, interval.Days, interval.Hours,
                    interval.Minutes);
                return false;
            }

            errorText = string.Empty;
            return true;
        }

        /// <summary>
        /// Clears only the announce-value errors, and any completed-period errors stay.
        /// </summary>
        public void ClearValidationErrors()
        {
            ClearErrors("AnnouncePeriodValue");
        }
    }
}
