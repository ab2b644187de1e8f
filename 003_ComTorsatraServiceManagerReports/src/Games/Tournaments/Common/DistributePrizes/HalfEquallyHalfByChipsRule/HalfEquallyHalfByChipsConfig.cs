namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.HalfEquallyHalfByChipsRule
{
    /// <summary>
    /// The settings of the "half equally, half by chips" rule; it has none of its own.
    /// </summary>
    internal class HalfEquallyHalfByChipsConfig : RuleConfig
    {
    }
}
