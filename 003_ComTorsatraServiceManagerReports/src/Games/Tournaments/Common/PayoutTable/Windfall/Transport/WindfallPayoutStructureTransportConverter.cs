/*
 * Converts a windfall payout table between its transport form and its business-logic form. The
 * transport form keeps prize pools, probabilities and place-percent rows in three parallel arrays.
 * The business form keeps one row per prize pool. The constructor builds the business table
 * through Create, which walks prizePool by index and reads the same index from the other two
 * arrays. The static ConvertToTransport works the other way: it sizes all three arrays to the row
 * count and fills them in step. It also takes the structure type id from the server's session
 * constants.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.Transport
{
    class WindfallPayoutStructureTransportConverter : IPayoutStructureTransportConverter
    {
        protected WindfallPayoutStructureTransportConverter(TWindfallPayoutStructure obj, IServer server)
        {
            // Value is assigned only here, so the converted table is fixed once the object is
            // built.
            Value = Create(obj);
        }

        public BLBasePayoutTable Value { get; }

        /// <summary>
        /// The probability and percents arrays are read by the position taken from prizePool. They
        /// must hold at least as many entries as prizePool, and any entries beyond that are
        /// ignored.
        /// </summary>
        private static BLWindfallPayoutTable Create(TWindfallPayoutStructure tPayoutStructure)
        {
            var items = new List<WindfallPayoutTableRow>();
            var index = 0;
            foreach (var prize in tPayoutStructure.prizePool)
            {
                var probability = tPayoutStructure.probability[index];
                var payoutPercentsRow = tPayoutStructure.percents[index];
                items.Add(CreateItem(prize, probability, payoutPercentsRow));
                index++;
            }

            return new BLWindfallPayoutTable(
                tPayoutStructure.name,
                items,
                TLConverterBase.GetBaseGUID(tPayoutStructure.guid));
        }

        private static WindfallPayoutTableRow CreateItem(TDecimal prizePool, TDecimal probability,
            TPayoutPercentsRow payoutPercentsRow)
        {
            // Percent values keep their transport order, so position 0 is first place, 1 is second
            // and 2 is third.
            var placesPercents =
                payoutPercentsRow.percents
                    .Select(p => TLConverter.GetDecimal(p))
                    .ToList();

            // Places the transport row lacks become zero, and entries after the third are dropped.
            // For example, percents [60, 40] give 60, 40 and 0.
            return new WindfallPayoutTableRow(
                TLConverter.GetDecimal(prizePool),
                TLConverter.GetDecimal(probability),
                GetPercents(placesPercents, 0),
                GetPercents(placesPercents, 1),
                GetPercents(placesPercents, 2));
        }

        private static decimal GetPercents(IReadOnlyList<decimal> placesPercents, int index)
        {
            // The single Count check covers both an empty list and a short one. With Count 2 and
            // index 2, the result is zero.
            if (placesPercents.Count <= index)
                return decimal.Zero;
            return placesPercents[index];
        }

        /// <summary>
        /// Converts one row and returns its three transport pieces as a tuple, so the caller can
        /// place each piece in its matching parallel array.
        /// </summary>
        private static (TDecimal prizePool, TDecimal probability, TPayoutPercentsRow payoutPercentsRow)
            ConvertToTransport(WindfallPayoutTableRow windfallPayoutTableRow)
        {
            var tPrizePool = TLConverter.PrepareDecimal(windfallPayoutTableRow.PrizePool);
            var tProbability = TLConverter.PrepareDecimal(windfallPayoutTableRow.Probability);
            var tPayoutPercentsRow = new TPayoutPercentsRow
            {
                percents = TLConverter.PrepareDecimalArray(GetPlacesPercents(windfallPayoutTableRow))
            };

            return (tPrizePool, tProbability, tPayoutPercentsRow);
        }

        /// <summary>
        /// Always returns three values, so every percent row written to transport has length three,
        /// zeros included.
        /// </summary>
        private static decimal[] GetPlacesPercents(WindfallPayoutTableRow windfallPayoutTableRow)
        {
            return new[]
            {
                windfallPayoutTableRow.FirstPlacePercents,
                windfallPayoutTableRow.SecondPlacePercents,
                windfallPayoutTableRow.ThirdPlacePercents
            };
        }

        public static TWindfallPayoutStructure ConvertToTransport(
            BLWindfallPayoutTable windfallPayoutStructure, IServer server)
        {
            // The constants are looked up per server and used to map the Windfall enum value to
            // that server's structure-type id.
            var constants = SessionDataCache.Instance[server].Constants;
            var itemsCount = windfallPayoutStructure.Items.Count;
            // Each array gets the row count up front, so position i in every array can be filled
            // by index.
            var tPayoutStructure = new TWindfallPayoutStructure
            {
                guid = TLConverter.PrepareGuid(windfallPayoutStructure.Id),
                name = windfallPayoutStructure.Name,
                structureType = TLConverter.PrepareGuid(
                    new PayoutStructureTypeEnumConverter(constants.PayoutStructureTypes)
                        .CreateId(PayoutStructureType.Windfall)),
                prizePool = new TDecimal[itemsCount],
                probability = new TDecimal[itemsCount],
                percents = new TPayoutPercentsRow[itemsCount]
            };

            var index = 0;
            // index advances once per row, which keeps entry i of prizePool, probability and
            // percents describing the same row.
            foreach (var item in windfallPayoutStructure.Items)
            {
                var (tPrizePool, tProbability, payoutPercentsRow) = ConvertToTransport(item);
                tPayoutStructure.prizePool[index] = tPrizePool;
                tPayoutStructure.probability[index] = tProbability;
                tPayoutStructure.percents[index] = payoutPercentsRow;
                index++;
            }

            return tPayoutStructure;
        }
    }
}
