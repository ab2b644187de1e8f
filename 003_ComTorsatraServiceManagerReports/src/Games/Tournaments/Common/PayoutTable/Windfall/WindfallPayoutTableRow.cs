/*
 * One windfall row: a prize pool, a probability and the share given to each of the top three
 * places. The constructor requires the three shares to add up to exactly 100.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall
{
    internal class WindfallPayoutTableRow
    {
        private decimal SumOfPlacesPercents => FirstPlacePercents + SecondPlacePercents + ThirdPlacePercents;

        public WindfallPayoutTableRow(decimal prizePool, decimal probability, decimal firstPlacePercents,
            decimal secondPlacePercents = 0, decimal thirdPlacePercents = 0)
        {
            PrizePool = prizePool;
            Probability = probability;
            FirstPlacePercents = firstPlacePercents;
            SecondPlacePercents = secondPlacePercents;
            ThirdPlacePercents = thirdPlacePercents;

            // The decimal comparison is exact. (50, 30, 20) passes, while (50, 30, 10) adds up to
            // 90 and throws. Only the constructor checks this; the place setters do not.
            if (SumOfPlacesPercents != 100)
            {
                throw new General.TorsatraException("Sum of places percents must be 100m");
            }
        }

        public decimal PrizePool { get; }

        public decimal Probability { get; }

        public decimal FirstPlacePercents { get; set; }
        public decimal SecondPlacePercents { get; set; }
        public decimal ThirdPlacePercents { get; set; }

        /// <summary>
        /// A new array is built on every read, always in first, second, third order.
        /// </summary>
        public IReadOnlyList<decimal> PlacesPercents => new[]
        {
            FirstPlacePercents, SecondPlacePercents, ThirdPlacePercents
        };
    }
}
