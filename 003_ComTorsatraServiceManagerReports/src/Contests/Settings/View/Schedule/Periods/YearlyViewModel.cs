/*
 * Defines yearly schedules. YearlyPeriod snaps dates to the start and end of a year, and
 * YearlyViewModel keeps the base validation unchanged.
 */
using System;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

internal class YearlyPeriod : IPeriod
{
    /// <summary>
    /// Loading and period lookup truncate the same way, so a loaded start always lands on its
    /// period start.
    /// </summary>
    public DateTime TruncatePeriod(DateTime dateTime)
        => dateTime.GetStartOfYear();

    public DateTime ExtendPeriod(DateTime dateTime)
        => dateTime.GetEndOfYear().ExtentsToDays();

    public DateTime GetPeriodStart(DateTime dateTime)
        => dateTime.GetStartOfYear();

    /// <summary>
    /// The next period begins one year after the start of the year holding the date.
    /// </summary>
    public DateTime GetNextPeriodStart(DateTime dateTime)
        => GetPeriodStart(dateTime).AddYears(1);

    public DateTime GetPeriodEnd(DateTime dateTime)
        => dateTime.GetEndOfYear().ExtentsToDays();
}

internal class YearlyViewModel : PeriodicalViewModel
{
    public YearlyViewModel(TimeZoneViewModel timeZoneViewModel)
        : base(timeZoneViewModel, ContestSchedulePeriod.Yearly, new YearlyPeriod())
    {
    }
}
