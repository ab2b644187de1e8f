using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.LowestPrizeRestByChipsRule.Transport
{
    /// <summary>
    /// Sends the settings of the "lowest prize, the rest by chips" rule.
    /// </summary>
    internal static class LowestPrizeRestByChipsConfigTransportConverter
    {
        public static TBasePrizeDistributionRuleConfig CreateTransport(LowestPrizeRestByChipsConfig config)
        {
            return new TLowestPrizeRestByChipsConfig();
        }
    }
}
