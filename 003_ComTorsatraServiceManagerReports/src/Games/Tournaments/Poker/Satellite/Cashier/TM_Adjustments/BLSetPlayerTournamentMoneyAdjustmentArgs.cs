/*
 * Holds the amount, comment and player GUIDs for a tournament money adjustment request and turns
 * them into the transport argument object when CreateTransport is called.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments
{
    internal class BLSetPlayerTournamentMoneyAdjustmentArgs: ITransportable<TAdjustTournamentMoneyArgs>
    {
        private readonly Money amount;
        private readonly string comment;
        private readonly IReadOnlyList<BLBaseGUID> playerGuids;

        public BLSetPlayerTournamentMoneyAdjustmentArgs(Money amount, string comment, IReadOnlyList<BLBaseGUID> playerGuids)
        {
            this.amount = amount;
            this.comment = comment;
            this.playerGuids = playerGuids;
        }

        /// <summary>
        /// Conversion happens here rather than in the constructor, so each call builds a new
        /// transport. The amount goes through TLConverter.PrepareMoney and the GUID list through
        /// PrepareGuidArray.
        /// </summary>
        public TAdjustTournamentMoneyArgs CreateTransport() =>
            new()
            {
                amount = TLConverter.PrepareMoney(amount),
                comment = comment,
                playerGuids = playerGuids.PrepareGuidArray(),
            };
    }
}
