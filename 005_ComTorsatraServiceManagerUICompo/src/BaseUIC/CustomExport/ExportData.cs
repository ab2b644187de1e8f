namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// The content of one exported cell.
    /// </summary>
    public class ExportData
    {
        public object Value { get; set; }
    }
}
