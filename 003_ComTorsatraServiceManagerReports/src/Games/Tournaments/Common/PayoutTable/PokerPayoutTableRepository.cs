using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable
{
    /// <summary>
    /// Loads and saves the poker payout tables of a server.
    /// </summary>
    internal class PokerPayoutTableRepository : BaseRepository
    {
        /// <summary>
        /// The converters of the three kinds of table; the one that takes the transport's kind builds it.
        /// </summary>
        private static readonly Type[] payoutTableConverterTypes =
        {
            typeof(FloatPayoutStructureTransportConverter),
            typeof(FixedPayoutStructureTransportConverter),
            typeof(WindfallPayoutStructureTransportConverter)
        };

        public PokerPayoutTableRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// The whole table with its rows; not loaded when the server has no table with the id.
        /// </summary>
        public async Task<CallResult<BLBasePayoutTable>> GetPayoutTableById(BLBaseGUID payoutTableId)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PAYOUT_TABLE, server, new object[] { payoutTableId }, payoutTableConverterTypes);
            if (!result.IsLoaded || !result.Objects.Any())
            {
                return CallResult<BLBasePayoutTable>.Empty;
            }

            return new CallResult<BLBasePayoutTable>(((IPayoutStructureTransportConverter)result.Objects.Single()).Value);
        }

        /// <summary>
        /// The tables of the given kinds, without their rows.
        /// </summary>
        public Task<ListCallResult<BLPayoutStructureItem>> GetPayoutTableItemsByTypes(IReadOnlyList<PayoutStructureType> payoutStructureTypes)
        {
            var converter = new PayoutStructureTypeEnumConverter(Constants.PayoutStructureTypes);
            var filter = new TPayoutStructureItemsFilter
            {
                structureType = payoutStructureTypes.Select(type => TLConverter.PrepareGuid(converter.CreateId(type))).ToArray()
            };
            return GetPayoutTableItems(filter);
        }

        /// <summary>
        /// The tables with the given ids, without their rows.
        /// </summary>
        public Task<ListCallResult<BLPayoutStructureItem>> GetPayoutTableItemsByIds(IReadOnlyList<BLBaseGUID> payoutTableIds)
        {
            var filter = new TPayoutStructureItemsFilter
            {
                guid = payoutTableIds.Select(TLConverter.PrepareGuid).ToArray()
            };
            return GetPayoutTableItems(filter);
        }

        /// <summary>
        /// Stores a new table; the changed object of the answer is its row in the tables list.
        /// </summary>
        public Task<AsyncCallEventArgs> CreatePayoutTable(BLBasePayoutTable payoutTable)
        {
            return Save(MethodIdCM.CREATE_PAYOUT_TABLE, payoutTable);
        }

        /// <summary>
        /// Stores the changes of a table; the changed object of the answer is its row in the tables list.
        /// </summary>
        public Task<AsyncCallEventArgs> UpdatePayoutTable(BLBasePayoutTable payoutTable)
        {
            return Save(MethodIdCM.UPDATE_PAYOUT_TABLE, payoutTable);
        }

        private Task<AsyncCallEventArgs> Save(MethodId methodId, BLBasePayoutTable payoutTable)
        {
            var transport = PayoutStructuresTransportConverter.ConvertToTransport(payoutTable, server);
            return SimplifiedServiceCall.AsyncCallTask(methodId, server, new object[] { transport }, typeof(BLPayoutTablesListItem));
        }

        private async Task<ListCallResult<BLPayoutStructureItem>> GetPayoutTableItems(TPayoutStructureItemsFilter filter)
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PAYOUT_TABLE_ITEMS, server, new object[] { filter }, typeof(BLPayoutStructureItem));
            if (!result.IsLoaded)
            {
                return ListCallResult<BLPayoutStructureItem>.EmptyList;
            }

            return new ListCallResult<BLPayoutStructureItem>(result.Objects.Cast<BLPayoutStructureItem>().ToList());
        }
    }
}
