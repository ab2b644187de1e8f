/*
 * Period rules for monthly schedules. A period runs from GetStartOfMonth to the ExtentsToDays form
 * of GetEndOfMonth, and the next one starts a month after the current start. Example: a date in
 * the middle of a month gives the 1st of that month as its start and the 1st of the following
 * month as the next start.
 */
using Com.Torsatra.ServiceManager.Utils;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods {
  internal class MonthlyPeriod : IPeriod {
    public DateTime TruncatePeriod(DateTime dateTime) {
      return dateTime.GetStartOfMonth();
    }

    public DateTime ExtendPeriod(DateTime dateTime) {
      return dateTime.GetEndOfMonth().ExtentsToDays();
    }

    public DateTime GetPeriodStart(DateTime dateTime) {
      return dateTime.GetStartOfMonth();
    }

    public DateTime GetNextPeriodStart(DateTime dateTime) {
      return GetPeriodStart(dateTime).AddMonths(1);
    }

    public DateTime GetPeriodEnd(DateTime dateTime) {
      return dateTime.GetEndOfMonth().ExtentsToDays();
    }
  }
}
