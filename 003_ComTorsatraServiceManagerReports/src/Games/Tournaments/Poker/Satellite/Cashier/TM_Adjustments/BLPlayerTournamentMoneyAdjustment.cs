/*
 * Player-scoped variant of the tournament money adjustment row, with its own caption. Its
 * constructors only pass through to BLTournamentMoneyAdjustment, which converts the transport. The
 * order list here is identical to the base one, so in practice only the caption differs.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments
{
    [Serializable]
    [ClassVersion("1.5")]
    internal class BLPlayerTournamentMoneyAdjustment : BLTournamentMoneyAdjustment
    {
        protected BLPlayerTournamentMoneyAdjustment()
        {
        }

        protected BLPlayerTournamentMoneyAdjustment(TTournamentMoneyAdjustment transport, IServer server) : base(transport, server)
        {
        }

        public override string GetCaption() => "Player TM Adjustment";

        public override string[] GetOrderProperties()
        {
            return new[]
            {
                nameof(Face),
                nameof(Date),
                nameof(Initiator),
                nameof(Type),
                nameof(ShortId),
                nameof(Player),
                nameof(Amount),
                nameof(Comment)
            };
        }
    }
}
