namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// Whether a contest setting starts contests.
    /// </summary>
    public enum ContestSettingStatus
    {
        Enabled,

        Disabled
    }
}
