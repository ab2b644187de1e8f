/*
 * Converts a float payout structure between its transport form and BLFloatPayoutTable. The
 * transport form holds one players-count range and one percents row per column, plus a single
 * shared list of places ranges, where the j-th percent of each row belongs to placesIndices[j].
 * Create pairs those values up into FloatPayoutStructureColumn objects. ConvertToTransport does
 * the reverse, collecting the distinct places ranges in first-seen order and tagging the structure
 * type as CashByPlace with constants read from SessionDataCache.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.Transport
{
    internal class FloatPayoutStructureTransportConverter : IPayoutStructureTransportConverter
    {
        /// <summary>
        /// Value is built once through Create from the transport object.
        /// </summary>
        private FloatPayoutStructureTransportConverter(TFloatPayoutStructure tFloatPayoutStructure, IServer server)
        {
            Value = Create(tFloatPayoutStructure);
        }

        public BLBasePayoutTable Value { get; }

        public static BLFloatPayoutTable Create(TFloatPayoutStructure tFloatPayoutStructure)
        {
            var columns = new List<FloatPayoutStructureColumn>();
            int colNumber = 0;
            // Each players-count range starts a column, and its percents row is taken from the
            // same position in the percents array.
            foreach (TIntRange tPlayersCountIndex in tFloatPayoutStructure.playersCountIndices)
            {
                var percents = new List<decimal>();
                var placesCountIndices = new List<BLIntRangeFilter>();
                var tPayoutPercentsRow = tFloatPayoutStructure.percents[colNumber++];
                // i restarts for each column, so with placesIndices [1-1, 2-3] and a row [50, 25],
                // range 1-1 gets 50 and 2-3 gets 25; a row longer than placesIndices would index
                // past its end.
                int i = 0;
                foreach (TDecimal tDecimal in tPayoutPercentsRow.percents)
                {
                    placesCountIndices.Add(TLConverter.GetIntRange(tFloatPayoutStructure.placesIndices[i++]));
                    percents.Add(TLConverter.GetDecimal(tDecimal));
                }
                columns.Add(new FloatPayoutStructureColumn(TLConverter.GetIntRange(tPlayersCountIndex), placesCountIndices, percents));
            }

            return new BLFloatPayoutTable(tFloatPayoutStructure.name, columns, TLConverterBase.GetBaseGUID(tFloatPayoutStructure.guid));
        }

        public static TFloatPayoutStructure ConvertToTransport(BLFloatPayoutTable floatPayoutTable, IServer server)
        {
            var constants = SessionDataCache.Instance[server].Constants;
            var playerRanges = new List<BLIntRangeFilter>();
            var placesRangesSet = new List<BLIntRangeFilter>();
            var percents = new List<TPayoutPercentsRow>();

            foreach (FloatPayoutStructureColumn floatPayoutStructureColumn in floatPayoutTable.Columns)
            {
                playerRanges.Add(floatPayoutStructureColumn.PlayersRange);

                var percent = new List<decimal>();
                var tPayoutPercentsRow = new TPayoutPercentsRow();
                percents.Add(tPayoutPercentsRow);

                // Percents are written in each column's dictionary enumeration order, while the
                // shared places list keeps first-seen order, so positions line up only when every
                // column yields its ranges in the same order.
                foreach (KeyValuePair<BLIntRangeFilter, decimal> keyValuePair in floatPayoutStructureColumn.PayoutPercents)
                {
                    var placeRangeSet = keyValuePair.Key;
                    // Contains keeps each places range once in the shared list, however many
                    // columns use it.
                    if (!placesRangesSet.Contains(placeRangeSet))
                    {
                        placesRangesSet.Add(placeRangeSet);
                    }
                    percent.Add(keyValuePair.Value);
                }

                // The row's percents are assigned after the inner loop has collected every value.
                tPayoutPercentsRow.percents = TLConverter.PrepareDecimalArray(percent);
            }

            var percentBasedPayoutStructure = new TFloatPayoutStructure
            {
                guid = TLConverter.PrepareGuid(floatPayoutTable.Id),
                name = floatPayoutTable.Name,
                structureType = TLConverter.PrepareGuid(new PayoutStructureTypeEnumConverter(constants.PayoutStructureTypes).CreateId(PayoutStructureType.CashByPlace)),

                playersCountIndices = playerRanges.Select(TLConverter.PrepareInRangeFilter).ToArray(),
                placesIndices = placesRangesSet.Select(TLConverter.PrepareInRangeFilter).ToArray(),
                percents = percents.ToArray()
            };

            return percentBasedPayoutStructure;
        }
    }
}
