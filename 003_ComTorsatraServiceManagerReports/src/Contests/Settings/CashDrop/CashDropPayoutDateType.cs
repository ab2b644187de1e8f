namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop
{
    /// <summary>
    /// When a cash drop (v1) contest pays its prize once closed.
    /// </summary>
    internal enum CashDropPayoutDateType
    {
        Immediate,

        NextDay,

        NearestWeekday,

        Manual
    }
}
