/*
 * Immutable message carrying a newly chosen contest schedule period type to messenger subscribers.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule
{
    class ScheduleChangedMessage
    {
        public ScheduleChangedMessage(ContestSchedulePeriod period)
        {
            Period = period;
        }

        public ContestSchedulePeriod Period { get; }
    }
}
