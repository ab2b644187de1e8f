using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A range of dates in a filter, edited without the time of day.
    /// </summary>
    [Serializable]
    public class BLDateRange : BLDateTimeRange
    {
        public BLDateRange()
        {
        }

        public BLDateRange(DateTime? from, DateTime? to)
            : base(from, to)
        {
        }

        public override string ToString()
        {
            return $"{From:d} - {To:d}";
        }
    }
}
