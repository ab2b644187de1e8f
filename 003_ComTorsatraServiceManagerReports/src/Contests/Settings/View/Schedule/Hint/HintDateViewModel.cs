/*
 * Holds one date shown in a schedule hint, plus two flags: whether the date is at or before now,
 * and whether it falls in the current year. Both are measured against the clock of the selected
 * time zone. The flags are recomputed when the date changes and when the owner calls
 * OnTimeZoneChanged, because Now shifts with the zone.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Hint {
  internal class HintDateViewModel : BaseViewModel {
    private readonly TimeZoneViewModel timeZoneViewModel;
    
    private DateTime dateTime;
    private bool isDateInPast;
    private bool isDateInThisYear;

    public HintDateViewModel(TimeZoneViewModel timeZoneViewModel, ContestSchedulePeriod scheduleType) {
      this.timeZoneViewModel = timeZoneViewModel;
      ScheduleType = scheduleType;
    }

    /// <summary>
    /// Read through the selected time zone item on every access, so a zone switch changes the
    /// result without rebuilding this object.
    /// </summary>
    private DateTime Now => timeZoneViewModel.SelectedTimeZoneItem.Now;

    public ContestSchedulePeriod ScheduleType { get; }

    public DateTime DateTime {
      get => dateTime;
      set {
        if (SetPropertyValue(ref dateTime, value))
          OnDateTimeChanged();
      }
    }

    public bool IsDateInPast {
      get => isDateInPast;
      set => SetPropertyValue(ref isDateInPast, value);
    }

    public bool IsDateInThisYear {
      get => isDateInThisYear;
      set => SetPropertyValue(ref isDateInThisYear, value);
    }

    public void OnTimeZoneChanged() {
      OnDateTimeChanged();
    }

    private void OnDateTimeChanged() {
      // Uses <=, so a date equal to now counts as past.
      IsDateInPast = dateTime <= Now;
      IsDateInThisYear = dateTime.Year == Now.Year;
    }
  }
}
