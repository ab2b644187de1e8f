/*
 * Packs a jackpot GUID, a money amount and a comment into the transport type
 * TSetGoldJackpotAdjustmentArgs. The three values are fixed at construction. CreateTransport
 * converts each one through its matching TLConverter Prepare method and builds a new transport
 * object on each call.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.GoldJackpot
{
    public class BLGoldJackpotAdjustmentArgs : ITransportable<TSetGoldJackpotAdjustmentArgs>
    {
        private readonly Money amount;
        private readonly string comment;
        private readonly BLBaseGUID guid;

        public BLGoldJackpotAdjustmentArgs(BLBaseGUID guid, Money amount, string comment)
        {
            this.amount = amount;
            this.comment = comment;
            this.guid = guid;
        }

        #region ITransportable implementation

        public TSetGoldJackpotAdjustmentArgs CreateTransport()
        {
            return new TSetGoldJackpotAdjustmentArgs
            {
                amount = TLConverter.PrepareMoney(amount),
                comment = TLConverter.PrepareString(comment),
                guid = TLConverter.PrepareGuid(guid)
            };
        }

        #endregion
    }
}
