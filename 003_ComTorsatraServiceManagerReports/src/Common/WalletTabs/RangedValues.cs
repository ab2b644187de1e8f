/*
 * Holds the ordered ranged values of one wallet and keeps their ranges linked end to end. The
 * constructor sorts the entries by threshold, ends each range just below the next threshold and
 * leaves the last one open. It then applies this object's value specification to every entry,
 * which revalidates each value. WithValues rebuilds through the same constructor, so edited
 * entries are re-sorted and re-linked.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class RangedValues : IEquatable<RangedValues>
    {
        /// <summary>
        /// Gap between the end of one range and the next threshold, matching two decimal places.
        /// </summary>
        public static decimal RangeMinValue => 0.01m;

        private readonly IValueSpecification valueSpecification;
        private readonly List<RangedValue> values;

        public RangedValues(BLBaseGUID walletId, IEnumerable<RangedValue> values)
        : this(walletId, values, new AnyValueSpecification())
        {
        }

        public RangedValues(BLBaseGUID wallet, IEnumerable<RangedValue> values, IValueSpecification valueSpecification)
        {
            WalletId = wallet ?? throw new ArgumentNullException(nameof(wallet));
            this.valueSpecification = valueSpecification ?? throw new ArgumentNullException(nameof(valueSpecification));

            this.values = new List<RangedValue>();
            List<RangedValue> valuesOrdered = values.OrderBy(value => value.Threshold).ToList();
            int count = valuesOrdered.Count;
            for (int i = 0; i < count; i++)
            {
                // Example: thresholds 1, 5 and 10 become the ranges 1 to 4.99, 5 to 9.99, and 10
                // upward with no upper bound. An empty input yields an empty list.
                decimal? rangeTo = i + 1 < count ? valuesOrdered[i + 1].Threshold - RangeMinValue : (decimal?)null;
                // WithValueSpecification throws if a value fails this specification, so the whole
                // construction fails.
                RangedValue rangedValue = valuesOrdered[i].WithRangeTo(rangeTo).WithValueSpecification(valueSpecification);
                this.values.Add(rangedValue);
            }
        }

        public IReadOnlyList<RangedValue> Values => values.AsReadOnly();
        public BLBaseGUID WalletId { get; }

        public RangedValues WithValues(IEnumerable<RangedValue> values)
        {
            return new RangedValues(WalletId, values, valueSpecification);
        }

        public bool Equals(RangedValues other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;

            // Entries are compared in order and the wallet id is ignored. This lets a wallet's
            // ranges equal the default set, which is stored under the empty id.
            return values.SequenceEqual(other.values);
        }
    }
}
