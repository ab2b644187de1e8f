using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager
{
    /// <summary>
    /// What the program registers at start, before the login: the explorers (one of them the
    /// default), and through the registrators of the reports (Reports.Registrators) their report
    /// nodes (ReportNodesManager), feature keys (ServerFeatures), links (ReportLinksManager) and
    /// explorer jumps (ActionManager.OpenExplorerAction).
    /// </summary>
    internal static class Registration
    {
        public static void RegisterAll()
        {
            ControllersManager.Instance.RegisterController(ServerExplorer.NAME, typeof(ServerExplorer), true);
            ReportsRegistrator.RegisterAll();
        }
    }
}
