using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TakePrizePoolToHouse.Transport
{
    /// <summary>
    /// Sends the settings of the "take the prize pool to the house" rule.
    /// </summary>
    internal static class TakePrizePoolToHouseConfigTransportConverter
    {
        public static TBasePrizeDistributionRuleConfig CreateTransport(TakePrizePoolToHouseConfig config)
        {
            return new TTakePrizePoolToHouseConfig();
        }
    }
}
