namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    /// <summary>
    /// The sections of the poker timeouts editor, each with its own help page.
    /// </summary>
    public enum PokerTimeoutsSettingsType
    {
        Timeouts,
        Dealing,
        AnimationTime,
        BuyinObligation,
        InactivitySettings,
        Rematch
    }
}
