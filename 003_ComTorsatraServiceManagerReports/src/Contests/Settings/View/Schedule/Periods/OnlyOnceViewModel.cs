/*
 * Edits the start and finish of a contest that runs once, in the time zone selected on the shared
 * TimeZoneViewModel. Each date setter runs a change handler. The handler sends both dates through
 * the optional messenger and marks the edit as changed once loading is done. It then snaps the
 * value to a valid local time in the zone and refreshes the this-year and in-past flags. OnLoad
 * fills the dates and derives three status flags from the setting status and the current contest.
 * ValidateProperty checks only FinishDate, against the start date, the current time, a year cap
 * and the drop count.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;
using ContestStatus = Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList.ContestStatus;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

internal class OnlyOnceViewModel : PeriodViewModel
{
    /// <summary>
    /// A finish in year 2101 fails validation; one in 2100 passes.
    /// </summary>
    private const int FinishDateMaxYear = 2100;

    /// <summary>
    /// May be null, in which case date changes are not sent anywhere.
    /// </summary>
    private readonly IMessenger? messenger;

    private DateTime startDate;
    private bool isStartDateInThisYear;
    private bool isStartDateInPast;
    private DateTime finishDate;
    private bool isFinishDateInThisYear;
    private bool isFinishDateValid;
    private bool isFinishDateInPast;
    private bool isDisabledHasContest;
    private bool isEnabledNoContest;
    private bool isEnabledHasActiveContest;
    /// <summary>
    /// Stays false until OnLoad finishes, so dates assigned by SetDefault or while loading do not
    /// set IsChanged.
    /// </summary>
    private bool isLoaded;
    private bool isChanged;
    /// <summary>
    /// Set by OnEnableNowChanged and read only when not in edit mode, to reject a finish that has
    /// already passed.
    /// </summary>
    private bool isEnableNow;
    /// <summary>
    /// Null skips the drop-count check in validation.
    /// </summary>
    private int? prizeDropsNumber;

    public OnlyOnceViewModel(TimeZoneViewModel timeZoneViewModel, IMessenger? messenger)
        : base(timeZoneViewModel)
    {
        this.messenger = messenger;
    }

    public DateTime StartDate
    {
        get => startDate;
        set
        {
            // The handler runs only when the stored value changed, which also stops the re-entry
            // when the handler assigns the corrected date back.
            if (SetPropertyValue(ref startDate, value))
                OnStartDateChanged();
        }
    }

    public bool IsStartDateInThisYear
    {
        get => isStartDateInThisYear;
        set => SetPropertyValue(ref isStartDateInThisYear, value);
    }

    public bool IsStartDateInPast
    {
        get => isStartDateInPast;
        set => SetPropertyValue(ref isStartDateInPast, value);
    }

    public DateTime FinishDate
    {
        get => finishDate;
        set
        {
            if (SetPropertyValue(ref finishDate, value))
                OnFinishDateChanged();
        }
    }

    public bool IsFinishDateInThisYear
    {
        get => isFinishDateInThisYear;
        set => SetPropertyValue(ref isFinishDateInThisYear, value);
    }

    public bool IsFinishDateValid
    {
        get => isFinishDateValid;
        set => SetPropertyValue(ref isFinishDateValid, value);
    }

    public bool IsFinishDateInPast
    {
        get => isFinishDateInPast;
        set => SetPropertyValue(ref isFinishDateInPast, value);
    }

    public bool IsDisabledHasContest
    {
        get => isDisabledHasContest;
        set => SetPropertyValue(ref isDisabledHasContest, value);
    }

    public bool IsEnabledNoContest
    {
        get => isEnabledNoContest;
        set => SetPropertyValue(ref isEnabledNoContest, value);
    }

    public bool IsEnabledHasActiveContest
    {
        get => isEnabledHasActiveContest;
        set => SetPropertyValue(ref isEnabledHasActiveContest, value);
    }

    public bool IsChanged
    {
        get => isChanged;
        set => SetPropertyValue(ref isChanged, value);
    }

    public override void SetDefault()
    {
        // Both assignments run the change handlers; before OnLoad, isLoaded is false, so IsChanged
        // stays false.
        StartDate = Now.TruncateToDays();
        FinishDate = Now.ExtentsToDays();
    }

    public override void OnLoad(ContestSettingStatus settingStatus, ContestSchedule schedule, CurrentContest? currentContest, bool hasContests)
    {
        // Only non-null schedule dates replace the current values, so a missing date keeps what
        // SetDefault or an earlier load left.
        if (schedule.StartDate != null)
            StartDate = schedule.StartDate.Value;

        if (schedule.FinishDate != null)
            FinishDate = schedule.FinishDate.Value;

        var isEnabled = settingStatus == ContestSettingStatus.Enabled;
        var isActive = currentContest?.Status == ContestStatus.Active;

        // At most one of the three flags is true. For example, edit mode with an Enabled setting
        // and an Active current contest sets only IsEnabledHasActiveContest. A null currentContest
        // counts as not active.
        IsDisabledHasContest = IsEditMode && !isEnabled && hasContests;
        IsEnabledNoContest = IsEditMode && isEnabled && !isActive;
        IsEnabledHasActiveContest = IsEditMode && isEnabled && isActive;

        // Set last so the dates assigned above are not counted as user changes.
        isLoaded = true;
    }

    public override ContestSchedule Save()
        => new(ContestSchedulePeriod.OnlyOnce)
        {
            StartDate = StartDate,
            FinishDate = FinishDate
        };

    public override void OnTimeZoneChanged()
    {
        OnStartDateChanged();
        OnFinishDateChanged();
    }

    public override void OnEnableNowChanged(bool enableNow)
    {
        this.isEnableNow = enableNow;

        // Re-validates because the passed-finish check for a new setting depends on this flag.
        Validate(nameof(FinishDate));
    }

    /// <summary>
    /// Only stores the count; FinishDate is not revalidated here, so the new count takes effect at
    /// the next validation.
    /// </summary>
    public void SetPrizeDropsNumber(int? prizeDropsNumber)
    {
        this.prizeDropsNumber = prizeDropsNumber;
    }

    private void OnStartDateChanged()
    {
        // The message carries the date as assigned; if the correction below moves it, the
        // re-entered handler sends again with the corrected value.
        SendDateTimeChangedMessage();
        if (isLoaded && !isChanged)
            IsChanged = true;

        // Snaps a local time that falls in a zone gap or overlap to a valid one; if that moves the
        // value, the setter re-enters this handler once with it.
        StartDate = CorrectDateTime(StartDate);

        IsStartDateInThisYear = StartDate.Year == Now.Year;
        IsStartDateInPast = StartDate < Now;

        // Finish validity depends on the start, so it is rechecked whenever the start changes.
        Validate(nameof(FinishDate));
    }

    public void SendDateTimeChangedMessage()
        => messenger?.Send(new OnlyOnceScheduleChangedMessage(StartDate, FinishDate));

    private void OnFinishDateChanged()
    {
        SendDateTimeChangedMessage();
        if (isLoaded && !isChanged)
        {
            IsChanged = true;
            // Validation runs from here only on the first finish change after load.
            Validate(nameof(FinishDate));
        }

        FinishDate = CorrectDateTime(FinishDate);

        IsFinishDateInThisYear = FinishDate.Year == Now.Year;
        IsFinishDateInPast = FinishDate < Now;
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // Only FinishDate has rules; any other name yields no errors.
        if (propertyName != nameof(FinishDate))
            yield break;

        if (FinishDate.Year > FinishDateMaxYear)
        {
            IsFinishDateValid = false;
            yield return new ValidationError($"Finish date year must be less than or equal to {FinishDateMaxYear}");
        }

        // A new setting that is enabled at once cannot have a finish before now.
        if (!IsEditMode && isEnableNow && FinishDate < Now)
        {
            IsFinishDateValid = false;
            yield return new ValidationError("Finish date already passed");
        }

        // In edit mode, an untouched loaded schedule skips the remaining checks, so a stored past
        // finish is not reported until a date is edited.
        if (IsEditMode && !isChanged)
            yield break;

        // The finish must be at least one minute after the start: start 10:00 with finish 10:00:30
        // fails, and 10:01 passes.
        IsFinishDateValid = FinishDate >= startDate.AddMinutes(1);
        if (!IsFinishDateValid)
            yield return new ValidationError("Finish date must be later than Start date");

        // An enabled setting without an active contest gets only a warning for a past finish.
        if (IsEnabledNoContest && FinishDate < Now)
            yield return new ValidationError(ErrorType.Warning,
                "Finish date has passed\n" +
                "Setting will be disabled and active contest will be forcibly closed");

        if (IsEnabledHasActiveContest && FinishDate < Now)
        {
            IsFinishDateValid = false;
            yield return new ValidationError("Finish date already passed");
        }

        // Each drop needs more than one minute of the period: 60 drops over exactly 60 minutes
        // fails, and over 61 minutes passes.
        if (prizeDropsNumber != null && FinishDate - StartDate <= TimeSpan.FromMinutes(prizeDropsNumber.Value))
            yield return new ValidationError(
                $"{prizeDropsNumber} drops cannot be distributed during the period.\n" +
                $"Please reduce the number of drops.");
    }
}
