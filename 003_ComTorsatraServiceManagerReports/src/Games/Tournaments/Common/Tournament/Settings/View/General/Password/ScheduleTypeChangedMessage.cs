/*
 * Carries a changed tournament schedule with two validity flags, and classifies the schedule by
 * its runtime type.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password
{
    class ScheduleTypeChangedMessage
    {
        public ScheduleTypeChangedMessage(BLBaseSchedule schedule, bool isStartValid, bool isRepeatValid)
        {
            Schedule = schedule;
            IsStartValid = isStartValid;
            IsRepeatValid = isRepeatValid;
        }

        public BLBaseSchedule Schedule
        {
            get;
        }

        public bool IsStartValid
        {
            get;
        }

        public bool IsRepeatValid
        {
            get;
        }

        /// <summary>
        /// A null schedule, or any other schedule type, gives false for both checks.
        /// </summary>
        public bool IsOnceType => Schedule is BLOnceSchedule;

        public bool IsHourlyType => Schedule is BLHourlySchedule;
    }
}
