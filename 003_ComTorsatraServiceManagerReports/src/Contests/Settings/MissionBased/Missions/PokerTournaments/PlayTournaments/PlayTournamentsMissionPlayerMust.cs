namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments
{
    /// <summary>
    /// How a player must finish a tournament for it to count towards a play-tournaments mission.
    /// </summary>
    internal enum PlayTournamentsMissionPlayerMust
    {
        EliminatedFirst,
        EliminatedOnBubble,
        ReachPrizes,
        ReachTop,
        ReachedFinalTable,
        TakePlace,
        WonTicket,
        WinNothing,
        EliminatedBeforePrizes
    }
}
