namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A report cell value that wraps the value shown, sorted and exported.
    /// </summary>
    public interface IReportValue
    {
        object Value { get; }
    }
}
