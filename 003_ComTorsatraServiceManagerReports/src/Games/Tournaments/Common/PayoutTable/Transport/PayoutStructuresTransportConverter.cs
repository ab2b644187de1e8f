/*
 * Converts a business-logic payout table into its transport form. It checks the table's runtime
 * subtype and hands it, together with the server, to the float, windfall or fixed converter for
 * that subtype. Any other subtype ends in ArgumentOutOfRangeException.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;
using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Transport
{
    internal class PayoutStructuresTransportConverter
    {
        public static TPayoutStructure ConvertToTransport(BLBasePayoutTable payoutTable, IServer server)
        {
            switch (payoutTable)
            {
                case BLFloatPayoutTable floatPayoutTable:
                    return FloatPayoutStructureTransportConverter.ConvertToTransport(floatPayoutTable, server);
                case BLWindfallPayoutTable windfallPayoutTable:
                    return WindfallPayoutStructureTransportConverter.ConvertToTransport(windfallPayoutTable, server);
                case BLFixedPayoutTable fixedPayoutTable:
                    return FixedPayoutStructureTransportConverter.ConvertToTransport(fixedPayoutTable, server);
            }

            // A null table also lands here, because a type pattern never matches a null reference.
            throw new ArgumentOutOfRangeException(nameof(payoutTable));
        }
    }
}
