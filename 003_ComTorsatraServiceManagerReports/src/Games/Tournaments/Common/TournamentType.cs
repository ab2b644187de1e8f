namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common
{
    /// <summary>
    /// The game family of a tournament: poker, or Chinese poker.
    /// </summary>
    internal enum TournamentType
    {
        Poker,

        Chinese
    }
}
