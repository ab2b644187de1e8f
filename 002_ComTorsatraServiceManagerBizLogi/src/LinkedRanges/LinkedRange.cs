/*
 * Immutable decimal range with a required From and an optional To, compared by value. Each Create
 * method returns a new range with one bound replaced or both shifted, and the original stays
 * unchanged.
 */
using System;

using Com.Torsatra.ServiceManager.BaseUI;

namespace Com.Torsatra.ServiceManager.BizLogic.LinkedRanges
{
    public class LinkedRange : ICloneable<LinkedRange>, IEquatable<LinkedRange>
    {
        /// <summary>
        /// Single-value range with From and To both set to the value, so 5 gives 5 to 5.
        /// </summary>
        public LinkedRange(decimal value)
            : this(value, value)
        {
        }

        public LinkedRange(decimal from, decimal? to)
        {
            From = from;
            To = to;
        }

        public decimal From { get; }

        public decimal? To { get; }

        public LinkedRange Clone()
        {
            return new LinkedRange(From, To);
        }

        public LinkedRange CreateToRange(decimal? to)
        {
            return new LinkedRange(From, to);
        }

        public LinkedRange CreateFromRange(decimal from)
        {
            return new LinkedRange(from, To);
        }

        public LinkedRange CreateShiftedRange(decimal shift)
        {
            // A null To stays null through lifted addition: (5, 10) shifted by 2 is (7, 12), while
            // (5, null) becomes (7, null); decimal overflow throws OverflowException.
            return new LinkedRange(From + shift, To + shift);
        }

        public LinkedRange CreateSingleRange()
        {
            return new LinkedRange(From);
        }

        public bool Equals(LinkedRange other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Nullable comparison, so a null To equals only another null To.
            return From == other.From && To == other.To;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // The runtime types must match exactly, so a subclass instance is never equal to a
            // plain LinkedRange here.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LinkedRange)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked lets the multiply wrap around instead of throwing in a checked build,
                // and a null To hashes as 0.
                return (From.GetHashCode() * 397) ^ To.GetHashCode();
            }
        }
    }
}
