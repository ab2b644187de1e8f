namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList
{
    /// <summary>
    /// The stage of one contest (a run of a contest setting), from running to paid out.
    /// </summary>
    public enum ContestStatus
    {
        Active,

        ReadyToPay,

        Paying,

        Completed
    }
}
