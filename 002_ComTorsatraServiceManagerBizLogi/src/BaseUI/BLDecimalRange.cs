using System;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A range of numbers, such as an amount in a filter or a stake; an unset end leaves the range
    /// open on that side.
    /// </summary>
    [Serializable]
    public class BLDecimalRange
    {
        public BLDecimalRange()
        {
        }

        public BLDecimalRange(decimal? from, decimal? to)
        {
            From = from;
            To = to;
        }

        public decimal? From { get; set; }

        public decimal? To { get; set; }

        public bool IsEmpty => !From.HasValue && !To.HasValue;

        public override string ToString()
        {
            return $"{From} - {To}";
        }
    }
}
