namespace Com.Torsatra.ServiceManager.BizLogic
{
    /// <summary>
    /// The units a span of time is entered in.
    /// </summary>
    public enum DatePeriod
    {
        Minute,

        Hour,

        Day
    }
}
