using System;

namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// A range of whole numbers in a filter, such as a weight; an unset end leaves the range open
    /// on that side.
    /// </summary>
    [Serializable]
    public class BLIntRangeFilter
    {
        public BLIntRangeFilter()
        {
        }

        public BLIntRangeFilter(int? from, int? to)
        {
            From = from;
            To = to;
        }

        /// <summary>
        /// A range with the given ends, as the payout and rake tables build them (isEmpty false);
        /// an empty range (isEmpty true) keeps both ends unset.
        /// </summary>
        public BLIntRangeFilter(int? from, int? to, bool isEmpty)
            : this(isEmpty ? null : from, isEmpty ? null : to)
        {
        }

        public int? From { get; set; }

        public int? To { get; set; }

        public bool IsEmpty => !From.HasValue && !To.HasValue;

        /// <summary>
        /// Two ranges with the same ends are equal, so a range can key a dictionary of rows.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is BLIntRangeFilter other && From == other.From && To == other.To;
        }

        public override int GetHashCode()
        {
            return (From.GetHashCode() * 397) ^ To.GetHashCode();
        }

        public override string ToString()
        {
            return $"{From} - {To}";
        }
    }
}
