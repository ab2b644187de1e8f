namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Periods
{
    /// <summary>
    /// The units a period (a reminder, an announcement) is entered in.
    /// </summary>
    public enum PeriodType
    {
        Minute,

        Hour,

        Day,

        Week,

        Month
    }
}
