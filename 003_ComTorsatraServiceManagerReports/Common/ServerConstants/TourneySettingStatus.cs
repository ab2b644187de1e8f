namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The statuses of a tournament setting: never started, running (active on the server), closed.
    /// </summary>
    public enum TourneySettingStatus
    {
        Virgin,

        Opened,

        Closed
    }
}
