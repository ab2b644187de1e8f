/*
 * Converts one threshold-multiplier pair between transport and RangedValue form, reading both
 * fields as decimals.
 */
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.Transport
{
    internal static class ThresholdMultiplierTransportConverter
    {
        public static RangedValue Create(this TThresholdMultiplier transport)
        {
            return new RangedValue(
                TLConverter.GetDecimal(transport.threshold),
                TLConverter.GetDecimal(transport.multiplier));
        }

        public static TThresholdMultiplier CreateTransport(this RangedValue rangedValue)
        {
            return new TThresholdMultiplier
                   {
                       threshold = new Chips(rangedValue.Threshold).CreateTransport(),
                       multiplier = TLConverter.PrepareDecimal(rangedValue.Value)
                   };
        }
    }
}
