namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule
{
    /// <summary>
    /// The week of a month a monthly schedule starts in.
    /// </summary>
    internal enum TypeDayOfMonth
    {
        First,

        Second,

        Third,

        Fourth,

        Last
    }
}
