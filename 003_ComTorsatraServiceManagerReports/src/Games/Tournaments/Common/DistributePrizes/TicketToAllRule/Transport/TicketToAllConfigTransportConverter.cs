using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule.Transport
{
    /// <summary>
    /// Sends the settings of the "ticket to all" rule.
    /// </summary>
    internal static class TicketToAllConfigTransportConverter
    {
        public static TBasePrizeDistributionRuleConfig CreateTransport(TicketToAllConfig config)
        {
            return new TTicketToAllConfig();
        }
    }
}
