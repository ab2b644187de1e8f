namespace Com.Torsatra.ServiceManager.UIComponents.WPF.ToolBar
{
    /// <summary>
    /// A view model whose toolbar offers exporting its rows when the admin may export data.
    /// </summary>
    public interface IEnableExportViewModel
    {
        bool EnableExport { get; set; }
    }
}
