/*
 * Holds a time span split into whole days, hours and minutes for editing, with change notification
 * on each part. Rebuilds a TimeSpan from these parts with seconds set to zero.
 */
using System;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.Card.Value.TimeSpanEdit
{
    public class TimeSpanViewModel : BaseViewModel
    {
        private int days;
        private int hours;
        private int minutes;

        public int Days
        {
            get => days;
            set => SetPropertyValue(ref days, value);
        }

        public int Hours
        {
            get => hours;
            set => SetPropertyValue(ref hours, value);
        }

        public int Minutes
        {
            get => minutes;
            set => SetPropertyValue(ref minutes, value);
        }

        public void Init(TimeSpan timeSpan)
        {
            Days = timeSpan.Days;
            Hours = timeSpan.Hours;
            Minutes = timeSpan.Minutes;
        }

        public static TimeSpan CreateTimeSpan(int days, int hours, int minutes)
        {
            // The parts are not range-checked, and the TimeSpan constructor normalizes them: 0
            // days, 25 hours and 0 minutes gives 1.01:00:00.
            return new TimeSpan(days, hours, minutes, 0);
        }

        public TimeSpan CreateTimeSpan()
        {
            return CreateTimeSpan(Days, Hours, Minutes);
        }
    }
}
