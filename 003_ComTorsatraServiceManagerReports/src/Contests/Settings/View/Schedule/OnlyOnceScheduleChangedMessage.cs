/*
 * Immutable message carrying the start and finish dates of a one-time contest schedule to
 * messenger subscribers.
 */
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule
{
    class OnlyOnceScheduleChangedMessage
    {
        public OnlyOnceScheduleChangedMessage(DateTime startDate, DateTime finishDate)
        {
            StartDate  = startDate;
            FinishDate = finishDate;
        }

        public DateTime StartDate { get; }

        public DateTime FinishDate { get; }
    }
}
