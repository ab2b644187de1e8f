/*
 * Hourly schedule editor. It tightens the base checks on the disable date and adds informational
 * validation messages when the first or last contest would not cover a full hour.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods {
  internal class HourlyViewModel : PeriodicalViewModel {
    public HourlyViewModel(TimeZoneViewModel timeZoneViewModel)
      : base(timeZoneViewModel, ContestSchedulePeriod.Hourly, new HourlyPeriod()) {
    }

    protected override bool IsDisableDateAfterStartDate() {
      // The disable date must be more than one minute after the start, not just later; a start of
      // 09:00 with a disable date of 09:01 fails.
      return DisableScheduleDate > ScheduleStartDate.AddMinutes(1);
    }

    protected override bool IsDisableDateInFuture() {
      // Likewise, the disable date must be more than a minute ahead of the selected zone's current
      // time.
      return DisableScheduleDate > Now.AddMinutes(1);
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName) {
      var errors = base.ValidateProperty(propertyName);
      foreach (var error in errors) {
        yield return error;
      }

      if (propertyName == nameof(ScheduleStartDate)) {
        // Example: a start of 09:15 truncates to 09:00, which differs, so the short-first-contest
        // message is produced.
        if (ScheduleStartDate.TruncateToHours() != ScheduleStartDate) {
          yield return new ValidationError(ErrorType.Info, "First contest will be shorter than an hour", false, false);
        }
      }

      if (propertyName == nameof(DisableScheduleDate) && DisableSchedule) {
        // Checked only while disabling is on. A disable date that ExtendsToHours would change
        // produces the short-last-contest message.
        if (DisableScheduleDate.ExtendsToHours() != DisableScheduleDate) {
          yield return new ValidationError(ErrorType.Info, "Last contest will be shorter than an hour", false, false);
        }
      }
    }
  }
}
