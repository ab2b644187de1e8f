using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.WeekDay;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    public static partial class TLConverter
    {
        /// <summary>
        /// The initiator of the transport; null for none.
        /// </summary>
        public static BLInitiator GetInitiator(this TInitiator initiator)
        {
            return initiator == null ? null : new BLInitiator(initiator.type.GetBaseGUID(), initiator.guid.GetBaseGUID(), initiator.name);
        }

        /// <summary>
        /// The days of the transport's numbers (DayOfWeek values, Sunday 0); none for null.
        /// </summary>
        public static WeekDays GetWeekDays(int[] days)
        {
            return new WeekDays((days ?? new int[0]).Select(day => (DayOfWeek)day).ToList());
        }

        /// <summary>
        /// The days as the transport's numbers (DayOfWeek values, Sunday 0).
        /// </summary>
        public static int[] PrepareWeekDays(WeekDays weekDays)
        {
            return weekDays.DaysOfWeek.Select(day => (int)day).ToArray();
        }
    }
}
