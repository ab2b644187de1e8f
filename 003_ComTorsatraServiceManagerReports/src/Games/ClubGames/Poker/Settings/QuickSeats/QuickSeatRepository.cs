using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Config;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats
{
    /// <summary>
    /// Changes quick seat blocks on the server; the status and delete calls are sent without waiting
    /// for the answer, the report shows the changed rows the server sends back. The category editor
    /// loads a category's config and blocks and saves the blocks.
    /// </summary>
    internal class QuickSeatRepository : BaseRepository
    {
        public QuickSeatRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// Sets the status of the blocks with the ids.
        /// </summary>
        public void SetQuickSeatBlocksStatus(IReadOnlyList<BLBaseGUID> quickSeatIds, QuickSeatBlockStatus status)
        {
            var args = new TSetQuickSeatBlocksStatusArgs
            {
                ids = quickSeatIds.PrepareGuidArray(),
                status = new QuickSeatBlockStatusEnumConverter(Constants.QuickSeatBlockStatuses).CreateId(status).PrepareGuid()
            };
            SimplifiedServiceCall.AsyncCall(MethodIdCM.SET_QUICK_SEAT_BLOCKS_STATUS, server, new object[] { args });
        }

        /// <summary>
        /// Deletes the block with the id.
        /// </summary>
        public void DeleteQuickSeatBlock(BLBaseGUID quickSeatId)
        {
            SimplifiedServiceCall.AsyncCall(MethodIdCM.DELETE_QUICK_SEAT_BLOCK, server, new object[] { quickSeatId.PrepareGuid() });
        }

        /// <summary>
        /// The config of the category: the kinds of block it allows and the fields of each; empty
        /// when the call does not load.
        /// </summary>
        public async Task<CallResult<QuickSeatCategoryConfig>> GetQuickSeatCategoryConfig(BLBaseGUID categoryId)
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_QUICK_SEAT_CATEGORY_CONFIG, server, new object[] { categoryId.PrepareGuid() });
            return call.IsLoaded
                ? new CallResult<QuickSeatCategoryConfig>(new QuickSeatCategoryConfig(call.Objects.Cast<TQuickSeatCategoryConfig>().Single(), Constants.QuickSeatBlockTypes, Constants.QuickSeatBlockFields))
                : CallResult<QuickSeatCategoryConfig>.Empty;
        }

        /// <summary>
        /// The blocks of the category as kept on the server; empty when the call does not load.
        /// </summary>
        public async Task<ListCallResult<BLQuickSeatBlock>> GetQuickSeatBlocks(BLBaseGUID categoryId)
        {
            var call = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_QUICK_SEAT_BLOCKS, server, new object[] { categoryId.PrepareGuid() });
            return call.IsLoaded
                ? new ListCallResult<BLQuickSeatBlock>(call.Objects.Cast<TQuickSeatBlock>().Select(block => QuickSeatBlockTransportConverter.Create(block, Constants)).ToList())
                : ListCallResult<BLQuickSeatBlock>.EmptyList;
        }

        /// <summary>
        /// Saves the blocks of the category in place of those kept: a block left out is deleted, a
        /// block with no Guid is created. The result carries the server's logic errors.
        /// </summary>
        public Task<AsyncCallEventArgs> SaveQuickSeatBlocks(BLBaseGUID categoryId, IReadOnlyList<BLQuickSeatBlock> blocks)
        {
            var args = new TSaveQuickSeatBlocksArgs
            {
                categoryId = categoryId.PrepareGuid(),
                blocks = blocks.Select(block => QuickSeatBlockTransportConverter.ConvertToTransport(block, Constants)).ToArray()
            };
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_QUICK_SEAT_BLOCKS, server, new object[] { args });
        }
    }
}
