namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats
{
    /// <summary>
    /// The kind of a quick seat block: a list of games, a wizard choosing a game step by step, or a
    /// banner with no games.
    /// </summary>
    public enum QuickSeatBlockType
    {
        List,
        Wizard,
        Banner
    }

    /// <summary>
    /// Which kinds of block offer games.
    /// </summary>
    public static class QuickSeatBlockTypes
    {
        public static bool IsListType(QuickSeatBlockType blockType)
        {
            return blockType == QuickSeatBlockType.List;
        }

        public static bool IsWizardType(QuickSeatBlockType blockType)
        {
            return blockType == QuickSeatBlockType.Wizard;
        }
    }
}
