/*
 * Defines weekly schedules. WeeklyPeriod snaps dates to whole days and weeks, and WeeklyViewModel
 * adds warnings, on top of the base errors, when the start or disable date cuts a week short.
 */
using System;
using System.Collections.Generic;
using static System.DayOfWeek;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;

internal class WeeklyPeriod : IPeriod
{
    /// <summary>
    /// Loaded dates are snapped only to day bounds, not week bounds, so a mid-week start survives
    /// loading and can raise the shorter-week warning.
    /// </summary>
    public DateTime TruncatePeriod(DateTime dateTime)
        => dateTime.TruncateToDays();

    public DateTime ExtendPeriod(DateTime dateTime)
        => dateTime.ExtentsToDays();

    public DateTime GetPeriodStart(DateTime dateTime)
        => dateTime.GetStartOfWeek().TruncateToDays();

    /// <summary>
    /// The next period begins seven days after the day-truncated start of the week holding the
    /// date.
    /// </summary>
    public DateTime GetNextPeriodStart(DateTime dateTime)
        => GetPeriodStart(dateTime).AddDays(7);

    public DateTime GetPeriodEnd(DateTime dateTime)
        => dateTime.GetEndOfWeek().ExtentsToDays();
}

internal class WeeklyViewModel : PeriodicalViewModel
{
    public WeeklyViewModel(TimeZoneViewModel timeZoneViewModel)
        : base(timeZoneViewModel, ContestSchedulePeriod.Weekly, new WeeklyPeriod())
    {
    }

    protected override IEnumerable<ValidationError> ValidateProperty(string propertyName)
    {
        // Base errors come first, and the weekly warnings follow them.
        foreach (var error in base.ValidateProperty(propertyName))
            yield return error;

        if (propertyName == nameof(ScheduleStartDate))
        {
            // A start on any day but Monday, such as a Wednesday, gives a warning rather than an
            // error.
            if (ScheduleStartDate.DayOfWeek != Monday)
                yield return new ValidationError(ErrorType.Warning, "First contest will be shorter than an week");
        }

        if (propertyName == nameof(DisableScheduleDate) && DisableSchedule)
        {
            // Checked only when the schedule has a disable date; ending on any day but Sunday
            // gives a warning.
            if (DisableScheduleDate.DayOfWeek != Sunday)
                yield return new ValidationError(ErrorType.Warning, "Last contest will be shorter than a week");
        }
    }
}
