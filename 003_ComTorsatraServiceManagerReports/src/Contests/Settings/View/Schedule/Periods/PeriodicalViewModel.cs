/*
 * Base for schedules that repeat by a fixed period, using an IPeriod to snap dates to period
 * boundaries. The start date, the disable switch and the disable date each go through a change
 * handler. Each handler marks the edit after load and revalidates the disable date. The two date
 * handlers also snap their value to a valid local time in the selected zone, and every handler
 * pushes the new value into both hint view models. OnLoad reads the stored schedule, then sets
 * isLoaded last so loading is not counted as an edit. Only DisableScheduleDate is validated, and
 * only while DisableSchedule is on; the rules depend on edit mode, on whether anything changed and
 * on whether the setting is enabled.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Hint;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

internal abstract class PeriodicalViewModel : PeriodViewModel
{
    /// <summary>
    /// A disable date in year 2101 fails validation; one in 2100 passes.
    /// </summary>
    private const int FinishDateMaxYear = 2100;

    /// <summary>
    /// Supplies the period boundaries; each subclass passes its own.
    /// </summary>
    private readonly IPeriod period;

    private DateTime scheduleStartDate;
    private bool disableSchedule;
    private DateTime disableScheduleDate;
    private bool isDisableScheduleDateValid;
    /// <summary>
    /// Captured in OnLoad; in edit mode, an enabled setting also requires the disable date to be
    /// after now.
    /// </summary>
    private bool isSettingEnabled;
    private int lotteryPeriod;
    private bool isLoaded;
    /// <summary>
    /// isChanged is set by start-date or time-zone edits after load, and isDisableChanged by the
    /// disable switch or date; either one lets edit-mode validation run.
    /// </summary>
    private bool isChanged;
    private bool isDisableChanged;

    protected PeriodicalViewModel(TimeZoneViewModel timeZoneViewModel, ContestSchedulePeriod periodType, IPeriod period)
        : base(timeZoneViewModel)
    {
        PeriodType = periodType;
        this.period = period;

        // Both hints get the same zone, period type and period, and the change handlers below keep
        // their dates in sync.
        StartHintViewModel = new StartHintViewModel(timeZoneViewModel, periodType, period);
        DisableHintViewModel = new DisableHintViewModel(timeZoneViewModel, periodType, period);
    }

    public ContestSchedulePeriod PeriodType { get; }

    public DateTime ScheduleStartDate
    {
        get => scheduleStartDate;
        set
        {
            if (SetPropertyValue(ref scheduleStartDate, value))
                OnScheduleStartDateChanged();
        }
    }

    public bool DisableSchedule
    {
        get => disableSchedule;
        set
        {
            if (SetPropertyValue(ref disableSchedule, value))
                OnDisableScheduleChanged();
        }
    }

    public DateTime DisableScheduleDate
    {
        get => disableScheduleDate;
        set
        {
            if (SetPropertyValue(ref disableScheduleDate, value))
                OnDisableScheduleDateChanged();
        }
    }

    public bool IsDisableScheduleDateValid
    {
        get => isDisableScheduleDateValid;
        set => SetPropertyValue(ref isDisableScheduleDateValid, value);
    }

    public int LotteryPeriod
    {
        get => lotteryPeriod;
        set => SetPropertyValue(ref lotteryPeriod, value);
    }

    public StartHintViewModel StartHintViewModel { get; }
    public HintViewModel DisableHintViewModel { get; }

    public override void SetDefault()
    {
        StartHintViewModel.SetDefault();
        DisableHintViewModel.SetDefault();

        // The default start is the period boundary after now, and the default disable date is the
        // end of that first period.
        ScheduleStartDate = period.GetNextPeriodStart(Now);
        DisableSchedule = false;
        DisableScheduleDate = period.GetPeriodEnd(ScheduleStartDate);

        LotteryPeriod = 1;
    }

    public override void OnLoad(ContestSettingStatus settingStatus, ContestSchedule schedule, CurrentContest? currentContest, bool hasContests)
    {
        isSettingEnabled = settingStatus == ContestSettingStatus.Enabled;

        StartHintViewModel.OnLoad(IsEditMode, currentContest);
        DisableHintViewModel.OnLoad(IsEditMode, currentContest);

        // Stored dates are snapped to period bounds: the start through TruncatePeriod and the
        // finish through ExtendPeriod.
        if (schedule.StartDate != null)
            ScheduleStartDate = period.TruncatePeriod(schedule.StartDate.Value);

        DisableSchedule = schedule.FinishDate != null;
        if (schedule.FinishDate != null)
            DisableScheduleDate = period.ExtendPeriod(schedule.FinishDate.Value);

        if (schedule.PeriodsCount != null)
            LotteryPeriod = schedule.PeriodsCount.Value;

        // && binds tighter than ||, so the date is valid when no disable date is set, when editing
        // a setting that is not enabled, or when the disable date is after now.
        IsDisableScheduleDateValid = !DisableSchedule || IsEditMode && !isSettingEnabled || IsDisableDateInFuture();

        // Set last so the assignments above are not counted as edits.
        isLoaded = true;
    }

    public override ContestSchedule Save()
        => new(PeriodType)
        {
            StartDate = ScheduleStartDate,
            FinishDate = DisableSchedule ? DisableScheduleDate : null,
            PeriodsCount = LotteryPeriod
        };

    /// <summary>
    /// The start's period is the one that holds its first minute, since an hourly period counts
    /// midnight itself to the hour before.
    /// </summary>
    public override bool IsStartNotFromPeriodBeginning()
        => ScheduleStartDate < Now && period.GetPeriodStart(ScheduleStartDate.AddMinutes(1)) != ScheduleStartDate;

    public override void OnTimeZoneChanged()
    {
        // A zone change after load counts as an edit, so edit-mode validation will run.
        if (isLoaded && !isChanged)
            isChanged = true;

        // Reassigning through the setters runs their handlers when the correction moves a date,
        // which also updates the hints.
        ScheduleStartDate = CorrectDateTime(ScheduleStartDate);
        DisableScheduleDate = CorrectDateTime(DisableScheduleDate);

        Validate(nameof(DisableScheduleDate));

        StartHintViewModel.OnTimeZoneChanged();
        DisableHintViewModel.OnTimeZoneChanged();
    }

    private void OnScheduleStartDateChanged()
    {
        if (isLoaded && !isChanged)
            isChanged = true;

        // If the correction moves the date, the setter re-enters this handler once with the valid
        // value.
        ScheduleStartDate = CorrectDateTime(ScheduleStartDate);

        // The disable date is compared with the start, so it is revalidated when the start moves.
        Validate(nameof(DisableScheduleDate));

        StartHintViewModel.ScheduleStartDate = ScheduleStartDate;
        DisableHintViewModel.ScheduleStartDate = ScheduleStartDate;
    }

    private void OnDisableScheduleChanged()
    {
        if (isLoaded && !isDisableChanged)
            isDisableChanged = true;

        Validate(nameof(DisableScheduleDate));

        StartHintViewModel.DisableSchedule = DisableSchedule;
        DisableHintViewModel.DisableSchedule = DisableSchedule;
    }

    private void OnDisableScheduleDateChanged()
    {
        if (isLoaded && !isDisableChanged)
        {
            isDisableChanged = true;
            // Validation runs from here only on the first disable change after load.
            Validate(nameof(DisableScheduleDate));
        }

        DisableScheduleDate = CorrectDateTime(DisableScheduleDate);

        StartHintViewModel.DisableScheduleDate = DisableScheduleDate;
        DisableHintViewModel.DisableScheduleDate = DisableScheduleDate;
    }

    /// <summary>
    /// The base rule requires a disable date strictly after the start.
    /// </summary>
    protected virtual bool IsDisableDateAfterStartDate()
        => DisableScheduleDate > scheduleStartDate;

    protected virtual bool IsDisableDateInFuture()
        => DisableScheduleDate > Now;

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // Nothing is checked while the schedule has no disable date, or for any other property.
        if (!DisableSchedule || propertyName != nameof(DisableScheduleDate))
            yield break;

        if (DisableScheduleDate.Year > FinishDateMaxYear)
        {
            IsDisableScheduleDateValid = false;
            yield return new ValidationError($"Finish date year must be less than or equal to {FinishDateMaxYear}");
        }

        var isDisableDateAfterStartDate = IsDisableDateAfterStartDate();
        var isDisableDateInFuture = IsDisableDateInFuture();
        // A new setting needs the disable date after both the start and now, and failing either
        // gives a single error.
        if (!IsEditMode)
        {
            IsDisableScheduleDateValid = isDisableDateAfterStartDate && isDisableDateInFuture;
            if (!IsDisableScheduleDateValid)
                yield return new ValidationError("Finish date must be later than the Start date");
            yield break;
        }

        // In edit mode, a schedule with no start, zone or disable edits is not reported.
        if (!isChanged && !isDisableChanged)
            yield break;

        // For an enabled setting both rules apply, each with its own message; a disabled setting
        // only needs the date after the start.
        if (isSettingEnabled)
        {
            IsDisableScheduleDateValid = isDisableDateAfterStartDate && isDisableDateInFuture;
            if (!isDisableDateAfterStartDate)
                yield return new ValidationError("Finish date must be later than Start date");
            if (!isDisableDateInFuture)
                yield return new ValidationError("Finish date must be in the future");
        }
        else
        {
            IsDisableScheduleDateValid = isDisableDateAfterStartDate;
            if (!IsDisableScheduleDateValid)
                yield return new ValidationError("Finish date must be later than Start date");
        }
    }
}
