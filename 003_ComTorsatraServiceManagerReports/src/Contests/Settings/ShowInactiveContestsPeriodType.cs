namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// The unit of how long a finished contest stays shown to players.
    /// </summary>
    public enum ShowInactiveContestsPeriodType
    {
        Hours,

        Days
    }
}
