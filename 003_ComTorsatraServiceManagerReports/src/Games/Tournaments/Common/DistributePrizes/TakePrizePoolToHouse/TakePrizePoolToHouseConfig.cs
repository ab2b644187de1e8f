namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TakePrizePoolToHouse
{
    /// <summary>
    /// The settings of the "take the prize pool to the house" rule; it has none of its own.
    /// </summary>
    internal class TakePrizePoolToHouseConfig : RuleConfig
    {
    }
}
