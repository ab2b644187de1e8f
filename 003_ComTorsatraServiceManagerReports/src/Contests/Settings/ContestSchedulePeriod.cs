namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// How often a contest setting starts a new contest.
    /// </summary>
    public enum ContestSchedulePeriod
    {
        OnlyOnce,

        Hourly,

        Daily,

        Weekly,

        Monthly,

        Yearly
    }
}
