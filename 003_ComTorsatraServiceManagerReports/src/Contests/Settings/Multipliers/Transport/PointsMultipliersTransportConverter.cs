/*
 * Converts contest points multipliers between transport arrays and per-wallet RangedValues lists,
 * in both directions, keeping item order. Each entry carries a wallet GUID and its
 * threshold-multiplier pairs, which ThresholdMultiplierTransportConverter converts one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport
{
    internal static class PointsMultipliersTransportConverter
    {
        private static RangedValues Create(TPointsMultipliers transport)
        {
            return new RangedValues(
                TLConverterBase.GetBaseGUID(transport.wallet),
                transport.multipliers
                         .Select(multiplier => ThresholdMultiplierTransportConverter.Create(multiplier))
                         .ToList());
        }

        private static TPointsMultipliers CreateTransport(RangedValues transport)
        {
            return new TPointsMultipliers
                   {
                       multipliers = 
                           transport
                               .Values
                               .Select(multiplier => multiplier.CreateTransport())
                               .ToArray(),
                       wallet = TLConverter.PrepareGuid(transport.WalletId)
                   };
        }

        public static IReadOnlyList<RangedValues> Create(this TPointsMultipliers[] transport)
        {
            // The method group resolves to the private single-item Create, not to this array
            // overload, because Select needs a function from one element to one RangedValues.
            return transport.Select(Create).ToList();
        }

        public static TPointsMultipliers[] CreateTransport(this IReadOnlyList<RangedValues> transport)
        {
            return transport.Select(CreateTransport).ToArray();
        }
    }
}
