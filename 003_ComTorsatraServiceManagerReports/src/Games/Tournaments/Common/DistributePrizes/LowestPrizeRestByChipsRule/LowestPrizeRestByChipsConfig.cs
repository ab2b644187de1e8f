namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.LowestPrizeRestByChipsRule
{
    /// <summary>
    /// The settings of the "lowest prize, the rest by chips" rule; it has none of its own.
    /// </summary>
    internal class LowestPrizeRestByChipsConfig : RuleConfig
    {
    }
}
