namespace Com.Torsatra.ServiceManager.Reports.Common.Games
{
    /// <summary>
    /// The family a club game belongs to, which decides the settings its tables and tournaments
    /// take.
    /// </summary>
    public enum GameMetaType
    {
        Poker,
        ChinesePoker
    }
}
