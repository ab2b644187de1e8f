namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// The base of the type-specific parameters of a contest setting (cash drop, lottery, TLT...).
    /// </summary>
    internal abstract class ContestSettingParameters
    {
    }
}
