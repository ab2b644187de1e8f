using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

/// <summary>
/// Shared base: Now and date correction both follow the time zone selected in TimeZoneViewModel.
/// </summary>
internal abstract class PeriodViewModel : BaseValidateViewModel
{
    private bool isLottery;
    private bool isEditMode;

    protected PeriodViewModel(TimeZoneViewModel timeZoneViewModel)
        => TimeZoneViewModel = timeZoneViewModel;

    public TimeZoneViewModel TimeZoneViewModel { get; }
    /// <summary>
    /// Read on every access, so comparisons use the current time in the currently selected zone.
    /// </summary>
    protected DateTime Now => TimeZoneViewModel.SelectedTimeZoneItem.Now;

    public bool IsLottery
    {
        get => isLottery;
        set => SetPropertyValue(ref isLottery, value);
    }

    public bool IsEditMode
    {
        get => isEditMode;
        set => SetPropertyValue(ref isEditMode, value);
    }

    public abstract void SetDefault();
    public abstract void OnLoad(ContestSettingStatus settingStatus, ContestSchedule schedule, CurrentContest? currentContest, bool hasContests);
    public abstract ContestSchedule Save();

    public virtual void OnTimeZoneChanged()
    {
    }

    public virtual void OnEnableNowChanged(bool enableNow)
    {
    }

    /// <summary>
    /// Whether the first contest starts in the past, not at the beginning of its period, so that
    /// some of its drops may be missed. A one-off contest is a period of its own.
    /// </summary>
    public virtual bool IsStartNotFromPeriodBeginning()
        => false;

    /// <summary>
    /// InZoneLeniently shifts a time in a daylight-saving gap forward and picks the earlier of two
    /// repeated times, so the result always exists in the zone.
    /// </summary>
    protected DateTime CorrectDateTime(DateTime dateTime)
        => LocalDateTime.FromDateTime(dateTime).InZoneLeniently(TimeZoneViewModel.SelectedTimeZoneItem.TimeZone).ToDateTimeUnspecified();
}
