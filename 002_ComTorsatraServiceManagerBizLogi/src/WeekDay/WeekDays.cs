/*
 * Holds distinct days of the week in the order given and only ever hands out copies of them.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.General;

namespace Com.Torsatra.ServiceManager.BizLogic.WeekDay
{
    public class WeekDays
    {
        private readonly List<System.DayOfWeek> daysOfWeek;

        public WeekDays()
        {
            daysOfWeek = new List<System.DayOfWeek>();
        }

        public WeekDays(IReadOnlyList<System.DayOfWeek> daysOfWeek)
            : this()
        {
            if (daysOfWeek == null)
            {
                throw new System.ArgumentNullException(nameof(daysOfWeek));
            }

            // For example, {Monday, Monday} has one distinct value against a count of two and
            // throws; an empty list is allowed.
            if (daysOfWeek.Distinct().Count() != daysOfWeek.Count)
            {
                throw new TorsatraException("daysOfWeek cant contain duplicates");
            }

            this.daysOfWeek.AddRange(daysOfWeek);
        }

        /// <summary>
        /// ToList makes a new list on each call, so callers cannot change the stored days.
        /// </summary>
        public IReadOnlyList<System.DayOfWeek> DaysOfWeek => daysOfWeek.ToList();
    }
}
