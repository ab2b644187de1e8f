using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A range of date and time, shown and edited as one value. An unset end leaves the range open
    /// on that side.
    /// </summary>
    [Serializable]
    public class BLDateTimeRange
    {
        private DateTime? from;
        private DateTime? to;

        public BLDateTimeRange()
        {
        }

        public BLDateTimeRange(DateTime? from, DateTime? to)
        {
            this.from = from;
            this.to = to;
        }

        public virtual DateTime? From
        {
            get { return from; }
            set { from = value; }
        }

        public virtual DateTime? To
        {
            get { return to; }
            set { to = value; }
        }

        public bool IsEmpty => !From.HasValue && !To.HasValue;

        /// <summary>
        /// The range a new report filter starts with: the current day, from its midnight to the
        /// last moment before the next one.
        /// </summary>
        public static BLDateTimeRange CreateDefaultRange()
        {
            var today = DateTime.Today;
            return new BLDateTimeRange(today, today.AddDays(1).AddTicks(-1));
        }

        public override string ToString()
        {
            return $"{From:g} - {To:g}";
        }
    }
}
