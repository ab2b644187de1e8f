/*
 * Period rules for hourly schedules. Periods are based on hours, while TruncatePeriod and
 * ExtendPeriod work at minute precision.
 */
using Com.Torsatra.ServiceManager.Utils;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods {
  internal class HourlyPeriod : IPeriod {
    public DateTime TruncatePeriod(DateTime dateTime) {
      return dateTime.TruncateToMinutes();
    }

    public DateTime ExtendPeriod(DateTime dateTime) {
      return dateTime.ExtendsToMinutes();
    }

    public DateTime GetPeriodStart(DateTime dateTime) {
      // A value exactly at midnight is treated as part of the last hour of the previous day, so
      // 00:00 gives the 23:00 before it. Any other value goes to TruncateToHours, so 14:30 gives
      // 14:00.
      if (dateTime.TruncateToDays() == dateTime)
        return dateTime.AddHours(-1);

      return dateTime.TruncateToHours();
    }

    public DateTime GetNextPeriodStart(DateTime dateTime) {
      return dateTime.TruncateToHours().AddHours(1);
    }

    public DateTime GetPeriodEnd(DateTime dateTime) {
      return dateTime.ExtendsToHours();
    }
  }
}
