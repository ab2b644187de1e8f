/*
 * Immutable pair of a linked range and a decimal value, checked against a value specification.
 * Every With method goes through the private constructor, so each derived copy is validated again
 * and throws rather than producing an invalid instance. The public constructor starts a range at
 * the given threshold and accepts any value.
 */
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class RangedValue : IEquatable<RangedValue>
    {
        public RangedValue(decimal threshold, decimal value)
        : this(new LinkedRange(threshold), value, new AnyValueSpecification())
        {
        }

        /// <summary>
        /// Rules: the start must be above zero, the end must not be below the start, and the value
        /// must pass the specification. Any violation throws, which is why RangedValuesViewModel
        /// wraps its rebuilds in a try block.
        /// </summary>
        private RangedValue(LinkedRange range, decimal value, IValueSpecification valueSpecification)
        {
            if (range.From <= decimal.Zero)
                throw new ArgumentOutOfRangeException(nameof(range.From), "'from' must be positive");
            if (range.To < range.From)
                throw new ArgumentOutOfRangeException(nameof(range.To), "'to' must be greater than or equal to 'from'");

            ValueSpecification = valueSpecification;
            if (!valueSpecification.IsValid(value))
                throw new ArgumentException(nameof(value), valueSpecification.ErrorText);
            Range = range;
            Value = value;
        }

        /// <summary>
        /// The threshold is the range start, and RangedValues sorts entries on it.
        /// </summary>
        public decimal Threshold => Range.From;
        public LinkedRange Range { get; }
        public decimal Value { get; }
        public IValueSpecification ValueSpecification { get; }

        public RangedValue WithRange(LinkedRange range)
        {
            return new RangedValue(range, Value, ValueSpecification);
        }

        public RangedValue WithValue(decimal value)
        {
            return new RangedValue(Range, value, ValueSpecification);
        }

        /// <summary>
        /// Builds a new range through Range.CreateToRange with the given upper bound; RangedValues
        /// passes null for its last entry.
        /// </summary>
        public RangedValue WithRangeTo(decimal? to)
        {
            LinkedRange range = Range.CreateToRange(to);
            return WithRange(range);
        }

        public RangedValue WithValueSpecification(IValueSpecification valueSpecification)
        {
            return new RangedValue(Range, Value, valueSpecification);
        }

        /// <summary>
        /// Equality covers range and value but not the specification, so two entries that differ
        /// only in their rule compare equal.
        /// </summary>
        public bool Equals(RangedValue other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            return Range.Equals(other.Range) && Value == other.Value;
        }
    }
}
