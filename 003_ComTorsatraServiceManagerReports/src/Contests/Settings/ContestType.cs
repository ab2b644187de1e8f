namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings
{
    /// <summary>
    /// The kinds of contest a contest setting runs. Unknown stands for a type this client does not
    /// know; such a setting opens read-only.
    /// </summary>
    public enum ContestType
    {
        Unknown,

        CashDrop,

        CashDropV2,

        Lottery,

        Tlt,

        Hcl,

        Scl,

        Activity,

        MissionBased
    }
}
