using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    /// <summary>
    /// Holds the date of the first start of a schedule, which its finish date must not precede.
    /// </summary>
    internal interface IFirstStartDateContainer
    {
        DateTime FirstStartDate { get; }
    }
}
