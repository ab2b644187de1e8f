/*
 * Period rules for daily schedules. A period starts at TruncateToDays of the date, the next one
 * starts a day later, and the end comes from ExtentsToDays. TruncatePeriod and GetPeriodStart make
 * the same call, as do ExtendPeriod and GetPeriodEnd.
 */
using Com.Torsatra.ServiceManager.Utils;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods {
  internal class DailyPeriod : IPeriod {
    public DateTime TruncatePeriod(DateTime dateTime) {
      return dateTime.TruncateToDays();
    }

    public DateTime ExtendPeriod(DateTime dateTime) {
      return dateTime.ExtentsToDays();
    }

    public DateTime GetPeriodStart(DateTime dateTime) {
      return dateTime.TruncateToDays();
    }

    public DateTime GetNextPeriodStart(DateTime dateTime) {
      return GetPeriodStart(dateTime).AddDays(1);
    }

    public DateTime GetPeriodEnd(DateTime dateTime) {
      return dateTime.ExtentsToDays();
    }
  }
}
