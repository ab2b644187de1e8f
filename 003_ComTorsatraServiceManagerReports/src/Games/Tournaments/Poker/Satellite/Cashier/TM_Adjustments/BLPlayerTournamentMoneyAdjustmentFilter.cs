/*
 * Paged, serializable filter for one player's tournament money adjustments. It inherits the Type
 * selector and the transport building from BLTournamentMoneyAdjustmentFilter. It differs only in
 * its order list, which leaves out the Player and PlayerShortId fields that the base list
 * includes.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments
{
    [Serializable]
    [Paging]
    [ClassVersion("1.5")]
    internal class BLPlayerTournamentMoneyAdjustmentFilter : BLTournamentMoneyAdjustmentFilter
    {
        protected BLPlayerTournamentMoneyAdjustmentFilter(IServer server) : base(server)
        {
        }

        protected BLPlayerTournamentMoneyAdjustmentFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        public override string[] GetOrderProperties()
        {
            return new[]
            {
                nameof(ReportPeriodWithTime),
                nameof(Wallets),
                nameof(Networks),
                nameof(Type),
                nameof(InitiatorFilters),
                nameof(Amount)
            };
        }

        protected BLPlayerTournamentMoneyAdjustmentFilter()
        {
        }
    }
}
