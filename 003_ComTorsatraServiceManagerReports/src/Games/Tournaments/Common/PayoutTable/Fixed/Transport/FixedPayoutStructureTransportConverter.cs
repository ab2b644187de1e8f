/*
 * Converts a fixed payout structure between its transport form, TFixedPayoutStructure, and the
 * business table BLFixedPayoutTable, in both directions. Inbound, the constructor hands the
 * transport object to Create, which reads the parallel per-place arrays ticketTypes and buyins and
 * builds one row per place. Outbound, ConvertToTransport walks the rows in order and fills the
 * matching arrays at the same index. Both directions read the ticket-type constants from
 * SessionDataCache for the given server, so that GUIDs and PayoutTicketType values map the same
 * way each way.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using System.Collections.Generic;
using JetBrains.Annotations;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.Transport
{
    internal class FixedPayoutStructureTransportConverter : IPayoutStructureTransportConverter
    {
        /// <summary>
        /// Value is computed once here and is read-only afterwards.
        /// </summary>
        protected FixedPayoutStructureTransportConverter(TFixedPayoutStructure obj, IServer server)
        {
            Value = Create(obj, server);
        }

        public BLBasePayoutTable Value { get; }

        private static BLFixedPayoutTable Create(TFixedPayoutStructure tPayoutStructure, IServer server)
        {
            var constants = SessionDataCache.Instance[server].Constants;
            var items = new List<BLFixedPayoutTableRow>();
            // The loop runs `places` times and indexes ticketTypes and buyins by the same i, so
            // both arrays need at least `places` entries; place i+1 becomes row i.
            for (int i = 0; i < tPayoutStructure.places; i++)
            {
                items.Add(CreateItem(tPayoutStructure.ticketTypes[i],
                   tPayoutStructure.buyins[i], constants.PayoutTicketTypes));
            }

            return new BLFixedPayoutTable(tPayoutStructure.name, items, TLConverterBase.GetBaseGUID(tPayoutStructure.guid));
        }

        private static BLFixedPayoutTableRow CreateItem([CanBeNull] TGuid tTicketType, int buyIn, BLPayoutTicketTypes payoutTicketTypes)
        {
            // A null ticket GUID yields a row with no ticket type, which is valid only when the
            // row carries a buy-in.
            var payoutTicketType = tTicketType == null
                ? (PayoutTicketType?)null
                : (PayoutTicketType?)new PayoutTicketTypeEnumConverter(payoutTicketTypes).CreateEnum(TLConverterBase.GetBaseGUID(tTicketType));

            return new BLFixedPayoutTableRow(payoutTicketType, buyIn);
        }

        private static (TGuid ticketType, int buyIn) ConvertToTransport(BLFixedPayoutTableRow fixedPayoutTableRow, BLPayoutTicketTypes payoutTicketTypes)
        {
            // A row without a ticket type passes null to PrepareGuid instead of a converted id.
            var tTicketType = TLConverter.PrepareGuid(fixedPayoutTableRow.TicketType.HasValue ? new PayoutTicketTypeEnumConverter(payoutTicketTypes).CreateId(fixedPayoutTableRow.TicketType.Value) : null);
            return (tTicketType, fixedPayoutTableRow.BuyIn);
        }

        public static TPayoutStructure ConvertToTransport(BLFixedPayoutTable fixedPayoutTable, IServer server)
        {
            var constants = SessionDataCache.Instance[server].Constants;
            int count = fixedPayoutTable.Items.Count;
            int[] buyIns = new int[count];
            decimal[] cash = new decimal[count];
            var ticketTypes = new TGuid[count];

            int index = 0;
            foreach (BLFixedPayoutTableRow item in fixedPayoutTable.Items)
            {
                var transportItem = ConvertToTransport(item, constants.PayoutTicketTypes);
                buyIns[index] = transportItem.buyIn;
                // Every cash entry is written as the default decimal, zero, so the cashes array
                // has one zero for each row.
                cash[index] = default;
                ticketTypes[index] = transportItem.ticketType;
                index++;
            }

            // The structure type is always set to TicketsByPrizePool, and places equals the row
            // count, so the three arrays share one length.
            var structure = new TFixedPayoutStructure
            {
                guid = TLConverter.PrepareGuid(fixedPayoutTable.Id),
                name = fixedPayoutTable.Name,
                structureType = TLConverter.PrepareGuid(new PayoutStructureTypeEnumConverter(constants.PayoutStructureTypes).CreateId(PayoutStructureType.TicketsByPrizePool)),

                places = count,
                buyins = buyIns,
                cashes = TLConverter.PrepareDecimalArray(cash),
                ticketTypes = ticketTypes
            };

            return structure;
        }
    }
}
