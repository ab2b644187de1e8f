using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods
{
    /// <summary>
    /// The calendar rules of one schedule period type: how a date rounds to the period and where
    /// periods start and end.
    /// </summary>
    internal interface IPeriod
    {
        DateTime TruncatePeriod(DateTime dateTime);

        DateTime ExtendPeriod(DateTime dateTime);

        DateTime GetPeriodStart(DateTime dateTime);

        DateTime GetNextPeriodStart(DateTime dateTime);

        DateTime GetPeriodEnd(DateTime dateTime);
    }
}
