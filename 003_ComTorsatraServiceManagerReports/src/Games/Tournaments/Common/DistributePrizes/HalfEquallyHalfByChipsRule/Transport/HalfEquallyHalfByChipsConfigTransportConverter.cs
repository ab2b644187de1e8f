using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.HalfEquallyHalfByChipsRule.Transport
{
    /// <summary>
    /// Sends the settings of the "half equally, half by chips" rule.
    /// </summary>
    internal static class HalfEquallyHalfByChipsConfigTransportConverter
    {
        public static TBasePrizeDistributionRuleConfig CreateTransport(HalfEquallyHalfByChipsConfig config)
        {
            return new THalfEquallyHalfByChipsConfig();
        }
    }
}
