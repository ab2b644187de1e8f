using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats
{
    /// <summary>
    /// Changes quick seat blocks on the server; the calls are sent without waiting for the answer,
    /// the report shows the changed rows the server sends back.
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
                ids = quickSeatIds.Select(id => id.PrepareGuid()).ToArray(),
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
    }
}
