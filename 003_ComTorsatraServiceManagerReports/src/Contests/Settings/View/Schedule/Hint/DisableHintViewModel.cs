/*
 * Builds the run-period hint shown while a schedule is being disabled. After the base class
 * decides NoNewContest, it frames the last run: the run starts where the period containing the
 * disable date begins, or at the schedule start if that is later, and it ends at the disable date.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Hint {
  internal class DisableHintViewModel : HintViewModel {
    public DisableHintViewModel(TimeZoneViewModel timeZoneViewModel, ContestSchedulePeriod scheduleType, IPeriod period)
        : base(timeZoneViewModel, scheduleType, period) {
    }

    protected override void UpdateRunPeriodHint() {
      base.UpdateRunPeriodHint();

      // When disabling is off, or no new contest will run, RunFromDate and RunToDate keep their
      // previous values.
      if (!DisableSchedule || NoNewContest) {
        return;
      }

      var runToPeriodStart = period.GetPeriodStart(DisableScheduleDate);
      RunFromDate.DateTime = runToPeriodStart > ScheduleStartDate ? runToPeriodStart : ScheduleStartDate;
      RunToDate.DateTime = DisableScheduleDate;
    }
  }
}
