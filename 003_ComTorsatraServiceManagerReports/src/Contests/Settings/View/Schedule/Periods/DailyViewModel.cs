/*
 * Daily schedule editor that adds an optional activity window, a From and a To time of day, on top
 * of the shared periodical behavior. OnLoad reads the window from the stored schedule, and Save
 * writes it onto the schedule the base builds. Validation keeps From strictly earlier than To.
 * Whether the window is shown is set from outside through IsActivityVisible.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods {
  internal class DailyViewModel : PeriodicalViewModel {
    private bool isActivityVisible;
    private TimeSpan activityPeriodFromTime;
    private TimeSpan activityPeriodToTime;

    public DailyViewModel(TimeZoneViewModel timeZoneViewModel)
      : base(timeZoneViewModel, ContestSchedulePeriod.Daily, new DailyPeriod()) {
    }

    public bool IsActivityVisible {
      get => isActivityVisible;
      set => SetPropertyValue(ref isActivityVisible, value);
    }

    public TimeSpan ActivityPeriodFromTime {
      get => activityPeriodFromTime;
      set => SetPropertyValue(ref activityPeriodFromTime, value);
    }

    public TimeSpan ActivityPeriodToTime {
      get => activityPeriodToTime;
      set {
        if (SetPropertyValue(ref activityPeriodToTime, value)) {
          // The From rule compares both times, so changing To must re-run validation on From;
          // otherwise an outdated error would remain on From.
          Validate(nameof(ActivityPeriodFromTime));
        }
      }
    }

    public override void SetDefault() {
      base.SetDefault();
      ActivityPeriodFromTime = new TimeSpan();
      // The defaults cover the whole day, from midnight to 23:59.
      ActivityPeriodToTime = new TimeSpan(23, 59, 0);
    }

    public override void OnLoad(ContestSettingStatus settingStatus, ContestSchedule schedule, CurrentContest currentContest, bool hasContests) {
      base.OnLoad(settingStatus, schedule, currentContest, hasContests);
      // Missing stored values become midnight.
      ActivityPeriodFromTime = schedule.ActivityPeriodFrom ?? new TimeSpan();
      ActivityPeriodToTime = schedule.ActivityPeriodTo ?? new TimeSpan();
    }

    public override ContestSchedule Save() {
      // The base builds the schedule, and the activity times are added to that same object before
      // it is returned.
      var schedule = base.Save();
      schedule.ActivityPeriodFrom = ActivityPeriodFromTime;
      schedule.ActivityPeriodTo = ActivityPeriodToTime;
      return schedule;
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
      var errors = base.ValidateProperty(propertyName);
      foreach (var error in errors) {
        yield return error;
      }

      // Runs only when From is validated. Example: From 10:00 with To 10:00 fails, and so does
      // From 18:00 with To 09:00.
      if (propertyName == nameof(ActivityPeriodFromTime)) {
        if (ActivityPeriodFromTime >= ActivityPeriodToTime) {
          yield return new ValidationError("The \"From\" time must be earlier than the \"To\" time", false);
        }
      }
    }
  }
}
