namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule
{
    /// <summary>
    /// The settings of the "ticket to all" rule; it has none of its own.
    /// </summary>
    internal class TicketToAllConfig : RuleConfig
    {
    }
}
