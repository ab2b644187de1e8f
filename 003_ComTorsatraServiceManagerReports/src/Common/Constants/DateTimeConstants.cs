using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic.WeekDay;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Constants
{
    /// <summary>
    /// Fixed date and time texts of the editors.
    /// </summary>
    public static class DateTimeConstants
    {
        /// <summary>
        /// The days of the week from Monday, with their full and short names.
        /// </summary>
        public static IReadOnlyList<WeekDayName> WeekDayNames { get; } = new[]
        {
            new WeekDayName(DayOfWeek.Monday, "Monday", "Mon"),
            new WeekDayName(DayOfWeek.Tuesday, "Tuesday", "Tue"),
            new WeekDayName(DayOfWeek.Wednesday, "Wednesday", "Wed"),
            new WeekDayName(DayOfWeek.Thursday, "Thursday", "Thu"),
            new WeekDayName(DayOfWeek.Friday, "Friday", "Fri"),
            new WeekDayName(DayOfWeek.Saturday, "Saturday", "Sat"),
            new WeekDayName(DayOfWeek.Sunday, "Sunday", "Sun")
        };

        /// <summary>
        /// The days of the week by their number from 1 for Monday to 7 for Sunday, with their full names.
        /// </summary>
        public static IReadOnlyDictionary<int, string> WeekDays { get; } = NumberWeekDays();

        private static IReadOnlyDictionary<int, string> NumberWeekDays()
        {
            var weekDays = new Dictionary<int, string>();
            for (var i = 0; i < WeekDayNames.Count; i++)
            {
                weekDays.Add(i + 1, WeekDayNames[i].Name);
            }

            return weekDays;
        }
    }
}
