/*
 * Base class for schedule hints. It gathers the schedule inputs (the start date, and whether and
 * when the schedule is disabled) together with the currently running contest. Each input setter
 * returns early on an unchanged value and otherwise calls UpdateRunPeriodHint, which subclasses
 * extend to fill RunFromDate and RunToDate. The base part only decides NoNewContest.
 * HasActiveContest and ActiveContestFinishDate are set only by OnLoad, so the active-contest rules
 * have no effect until OnLoad has received a contest.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Hint {
  internal abstract class HintViewModel : BaseViewModel {
    /// <summary>
    /// Period rules for the selected schedule type, used to find the start of the period that
    /// follows the active contest.
    /// </summary>
    protected readonly IPeriod period;

    private bool isEditMode;
    private DateTime scheduleStartDate;
    private bool disableSchedule;
    private DateTime disableScheduleDate;
    private bool isDisableScheduleDateInPast;
    private bool hasActiveContest;
    private bool noNewContest;

    protected HintViewModel(TimeZoneViewModel timeZoneViewModel, ContestSchedulePeriod scheduleType, IPeriod period) {
      this.period = period;
      TimeZoneViewModel = timeZoneViewModel;
      RunFromDate = new HintDateViewModel(timeZoneViewModel, scheduleType);
      RunToDate = new HintDateViewModel(timeZoneViewModel, scheduleType);
      ActiveContestFinishDate = new HintDateViewModel(timeZoneViewModel, scheduleType);
    }

    public TimeZoneViewModel TimeZoneViewModel { get; }
    public HintDateViewModel RunFromDate { get; }
    public HintDateViewModel RunToDate { get; }

    public bool IsEditMode {
      get => isEditMode;
      private set => SetPropertyValue(ref isEditMode, value);
    }

    public DateTime ScheduleStartDate {
      protected get => scheduleStartDate;
      set {
        if (scheduleStartDate == value)
          return;

        scheduleStartDate = value;
        UpdateRunPeriodHint();
      }
    }

    public bool DisableSchedule {
      protected get => disableSchedule;
      set {
        if (disableSchedule == value)
          return;

        disableSchedule = value;
        OnDisableScheduleChanged();
      }
    }

    public DateTime DisableScheduleDate {
      protected get => disableScheduleDate;
      set {
        if (disableScheduleDate == value)
          return;

        disableScheduleDate = value;
        OnDisableScheduleChanged();
      }
    }

    public bool IsDisableScheduleDateInPast {
      get => isDisableScheduleDateInPast;
      private set => SetPropertyValue(ref isDisableScheduleDateInPast, value);
    }

    public bool HasActiveContest {
      get => hasActiveContest;
      private set => SetPropertyValue(ref hasActiveContest, value);
    }

    public HintDateViewModel ActiveContestFinishDate { get; }

    public bool NoNewContest {
      get => noNewContest;
      private set => SetPropertyValue(ref noNewContest, value);
    }

    /// <summary>
    /// Resets only edit mode; the date inputs and contest flags keep their values.
    /// </summary>
    public void SetDefault() {
      IsEditMode = false;
    }

    public void OnLoad(bool isEditMode, CurrentContest currentContest) {
      IsEditMode = isEditMode;
      // Without a current contest, HasActiveContest and ActiveContestFinishDate are left as they
      // were.
      if (currentContest == null)
        return;

      HasActiveContest = currentContest.Status == ContestStatus.Active;
      // The finish date arrives in UTC and is converted into the selected zone, so it can be
      // compared with the schedule dates, which are expressed in that zone.
      ActiveContestFinishDate.DateTime = TimeZoneViewModel.SelectedTimeZoneItem.TimeZone.FromUtc(currentContest.FinishDate);
    }

    public void OnTimeZoneChanged() {
      // Both run dates refresh their past and this-year flags before the hint is recomputed, since
      // Now depends on the zone.
      RunFromDate.OnTimeZoneChanged();
      RunToDate.OnTimeZoneChanged();
      UpdateRunPeriodHint();
    }

    private void OnDisableScheduleChanged() {
      // Flags a disable date that is already behind the selected zone's clock; it is always false
      // when disabling is off.
      IsDisableScheduleDateInPast = DisableSchedule && DisableScheduleDate < TimeZoneViewModel.SelectedTimeZoneItem.Now;
      UpdateRunPeriodHint();
    }

    /// <summary>
    /// NoNewContest is set only while a contest is active; otherwise it keeps its last value.
    /// Example with monthly periods: a contest is active until mid-month and the schedule started
    /// before that. The next period start after the finish is the 1st of the following month. A
    /// disable date on the 20th of the current month lies before that 1st, so NoNewContest becomes
    /// true. A disable date on the 10th of the next month makes it false.
    /// </summary>
    protected virtual void UpdateRunPeriodHint() {
      if (HasActiveContest)
        NoNewContest = ScheduleStartDate < ActiveContestFinishDate.DateTime &&
                       DisableSchedule &&
                       period.GetNextPeriodStart(ActiveContestFinishDate.DateTime) > DisableScheduleDate;
    }
  }
}
