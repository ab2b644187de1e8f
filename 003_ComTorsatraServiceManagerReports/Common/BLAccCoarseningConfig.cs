using System;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common
{
    /// <summary>
    /// How a server keeps its accounting data: by the hour for the last HourlyDays days, by the
    /// day for DailyDays days before those, by the month before that. An accounting period can be
    /// no finer than the data it reaches into.
    /// </summary>
    [Serializable]
    public class BLAccCoarseningConfig
    {
        public BLAccCoarseningConfig(int hourlyDays, int dailyDays)
        {
            HourlyDays = hourlyDays;
            DailyDays = dailyDays;
        }

        public BLAccCoarseningConfig(TAccCoarseningConfig transport)
            : this(transport.hourlyDays, transport.dailyDays)
        {
        }

        public int HourlyDays { get; }

        public int DailyDays { get; }

        /// <summary>
        /// The start of a period moved back to the start of the day or month its data is kept by,
        /// as seen at now.
        /// </summary>
        public DateTime CoarsenFrom(DateTime from, DateTime now)
        {
            var hourlySince = now.Date.AddDays(-HourlyDays);
            if (from >= hourlySince)
            {
                return from;
            }

            var dailySince = hourlySince.AddDays(-DailyDays);
            return from >= dailySince ? from.Date : new DateTime(from.Year, from.Month, 1, 0, 0, 0, from.Kind);
        }

        /// <summary>
        /// The end of a period moved on to the last moment of the day or month its data is kept by,
        /// as seen at now.
        /// </summary>
        public DateTime CoarsenTo(DateTime to, DateTime now)
        {
            var hourlySince = now.Date.AddDays(-HourlyDays);
            if (to >= hourlySince)
            {
                return to;
            }

            var dailySince = hourlySince.AddDays(-DailyDays);
            var end = to >= dailySince ? to.Date.AddDays(1) : new DateTime(to.Year, to.Month, 1, 0, 0, 0, to.Kind).AddMonths(1);
            return end.AddTicks(-1);
        }
    }
}
