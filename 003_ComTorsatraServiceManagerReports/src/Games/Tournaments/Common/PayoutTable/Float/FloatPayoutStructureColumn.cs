/*
 * One column of a float payout table: a players-count range and a payout percent for each places
 * range. The constructor pairs placesRanges[i] with percents[i], so percents needs at least as
 * many entries as there are ranges.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float
{
    public class FloatPayoutStructureColumn
    {
        private readonly Dictionary<BLIntRangeFilter, decimal> payoutPercents;

        public IReadOnlyDictionary<BLIntRangeFilter, decimal> PayoutPercents => payoutPercents;

        public FloatPayoutStructureColumn(BLIntRangeFilter playersRange, IReadOnlyList<BLIntRangeFilter> placesRanges, [CanBeNull] IReadOnlyList<decimal> percents)
        {
            PlayersRange = playersRange;

            int index = 0;
            payoutPercents = new Dictionary<BLIntRangeFilter, decimal>();
            foreach (BLIntRangeFilter intRangeFilter in placesRanges)
            {
                // A duplicate places range makes Dictionary.Add throw ArgumentException.
                payoutPercents.Add(intRangeFilter, percents[index++]);
            }

        }

        public BLIntRangeFilter PlayersRange { get; }
    }
}
