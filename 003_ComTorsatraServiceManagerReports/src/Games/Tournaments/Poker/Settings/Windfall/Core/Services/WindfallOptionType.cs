namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services
{
    /// <summary>
    /// The additional options of a windfall setting; each option view model names its type.
    /// </summary>
    public enum WindfallOptionType
    {
        Flipout,
        AllInOrFold,
        BombPot,
        Dealmaking,
        RecentWinners,
        Jackpot,
        BountyJackpot
    }
}
