namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings
{
    /// <summary>
    /// Where a tournament's buy-ins go: to its own prize pool, or (a set amount of each) to the house.
    /// </summary>
    internal enum TournamentPrizePoolUsageType
    {
        Self,

        House
    }
}
