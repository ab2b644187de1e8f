namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.AdditionalOptions.Common
{
    /// <summary>
    /// The additional options of a table group (PokerTableGroupOptionNames holds their captions).
    /// </summary>
    public enum PokerTableGroupOptionType
    {
        Ante,
        Cap,
        Straddle,
        Restraddle,
        RunItTwice,
        BBJ,
        Anonymous,
        Password,
        Disconnection,
        AllInCashout,
        Flipout,
        AllInOrFold,
        BombPot
    }
}
