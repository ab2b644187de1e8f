namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The kinds of tournament.
    /// </summary>
    public enum TourneyTypes
    {
        Regular,

        SitAndGo,

        Live,

        Windfall
    }
}
