namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit
{
    /// <summary>
    /// The kinds of game limit a player can have.
    /// </summary>
    internal enum GameRestrictionType
    {
        Deposit,

        Loss,

        Wager,

        SessionTime,

        LimitsOnPokerSessions
    }
}
