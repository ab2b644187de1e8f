namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.CustomExport
{
    /// <summary>
    /// The number format of one exported column; empty keeps the sheet's default.
    /// </summary>
    public class ExportStyle
    {
        public string Format { get; set; }
    }
}
