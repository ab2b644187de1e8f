/*
 * Builds the hint for the next run of a starting or continuing schedule. The run begins at the
 * schedule start, or at the next period start if an active contest is still running at that time.
 * It ends at the end of the period containing the later of that start and now, cut short by an
 * earlier disable date.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Hint {
  internal class StartHintViewModel : HintViewModel {
    public StartHintViewModel(TimeZoneViewModel timeZoneViewModel, ContestSchedulePeriod scheduleType, IPeriod period)
      : base(timeZoneViewModel, scheduleType, period) {
    }

    protected override void UpdateRunPeriodHint() {
      base.UpdateRunPeriodHint();

      // When the base rule finds that no new contest will run, the previous run dates stay as they
      // are.
      if (NoNewContest) {
        return;
      }

      var runFromDate = HasActiveContest && ScheduleStartDate < ActiveContestFinishDate.DateTime ?
        period.GetNextPeriodStart(ActiveContestFinishDate.DateTime) :
        ScheduleStartDate;
      RunFromDate.DateTime = runFromDate;

      var now = TimeZoneViewModel.SelectedTimeZoneItem.Now;
      // Example with daily periods: a run start two days in the past makes the hint end at the end
      // of today's period, not at the end of that past day.
      var runToDate = runFromDate < now ? now : runFromDate;
      var runToPeriodEnd = period.GetPeriodEnd(runToDate);
      RunToDate.DateTime = DisableSchedule && DisableScheduleDate < runToPeriodEnd ? DisableScheduleDate : runToPeriodEnd;
    }
  }
}
