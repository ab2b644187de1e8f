namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// A report view that can write its rows to an XLS file.
    /// </summary>
    public interface IExportToXlsReportView
    {
        void ExportToXls(string fileName);
    }
}
