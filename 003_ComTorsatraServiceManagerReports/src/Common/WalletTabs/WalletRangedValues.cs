/*
 * Keeps one RangedValues per general wallet type of the session, plus a default range stored under
 * the empty id. Supplied ranges are matched to session wallets by id. Wallets without one get a
 * copy of the default values, and supplied ranges for wallets not in the session are dropped.
 * WithRanges rebuilds with the same default, specification and context, so an edited set is
 * realigned the same way.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs
{
    public class WalletRangedValues
    {
        private readonly List<RangedValues> ranges;
        private readonly SessionContext context;
        private readonly IValueSpecification valueSpecification;

        /// <summary>
        /// Starts with no wallet-specific ranges, so every wallet gets the defaults.
        /// </summary>
        public WalletRangedValues(IEnumerable<RangedValue> defaultValues, IValueSpecification valueSpecification, SessionContext context)
            : this(new List<RangedValues>(), defaultValues, valueSpecification, context)
        {
        }

        public WalletRangedValues(IEnumerable<RangedValues> rangesList, IEnumerable<RangedValue> defaultValues, IValueSpecification valueSpecification, SessionContext context)
            : this(rangesList, new RangedValues(BLBaseGUID.EmptyGuid, defaultValues, valueSpecification), valueSpecification, context)
        {
        }

        private WalletRangedValues(IEnumerable<RangedValues> ranges, RangedValues defaultRange, IValueSpecification valueSpecification, SessionContext context)
        {
            if (ranges == null)
                throw new ArgumentNullException(nameof(ranges));
            DefaultRange = defaultRange ?? throw new ArgumentNullException(nameof(defaultRange));
            this.valueSpecification = valueSpecification;
            this.context = context ?? throw new ArgumentNullException(nameof(context));
            this.ranges = new List<RangedValues>();
            // ToDictionary throws when two supplied ranges share a wallet id.
            var walletRanges = ranges.ToDictionary(range => range.WalletId);
            // The result follows the order of the session's wallet keys, not the order of the
            // supplied ranges.
            foreach (BLBaseGUID wallet in context.SessionData.GetWalletTypes(WalletAttributes.General).Keys)
            {
                // A supplied range is kept as given, including its own specification; only default
                // copies receive this constructor's specification.
                RangedValues range = walletRanges.ContainsKey(wallet) ? walletRanges[wallet] : new RangedValues(wallet, defaultRange.Values, valueSpecification);
                this.ranges.Add(range);
            }
        }

        public RangedValues DefaultRange { get; }
        public IReadOnlyList<RangedValues> Ranges => ranges.AsReadOnly();
        /// <summary>
        /// True when every wallet's ranges equal the defaults, since RangedValues.Equals ignores
        /// wallet ids; it is also true when there are no wallets.
        /// </summary>
        public bool IsDefault => Ranges.All(range => range.Equals(DefaultRange));

        public WalletRangedValues WithRanges(IEnumerable<RangedValues> ranges)
        {
            return new WalletRangedValues(ranges, DefaultRange, valueSpecification, context);
        }
    }
}
