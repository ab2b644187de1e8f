using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Contests area: in the Server Explorer the "Contests" folder with the contest
    /// settings report, its create (tree), edit (default) and clone (row) actions.
    /// </summary>
    internal static class ContestsRegistrator
    {
        public static void Register()
        {
            var contests = new BLReportNode("Contests");
            var settings = new BLReportNode("Contest settings", typeof(ContestSettingsReport), typeof(BLContestSettingsFilter)) { DefaultActionType = typeof(EditContestSettingAction) };
            settings.TreeActionTypes.Add(typeof(CreateContestSettingAction));
            settings.RowActionTypes.Add(typeof(EditContestSettingAction));
            settings.RowActionTypes.Add(typeof(CloneContestSettingAction));
            contests.Children.Add(settings);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, contests);
        }
    }
}
