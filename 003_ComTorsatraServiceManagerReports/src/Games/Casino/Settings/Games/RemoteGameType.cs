namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games
{
    /// <summary>
    /// The kinds of remote (aggregator) game; only casino games show an image.
    /// </summary>
    public enum RemoteGameType
    {
        Casino,

        Other
    }
}
