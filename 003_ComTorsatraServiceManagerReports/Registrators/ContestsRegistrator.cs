using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Contests area: in the Server Explorer the "Contests" folder with the contest
    /// settings report, its create (tree), edit (default) and clone (row) actions, and the contests
    /// list; the settings' "View contests list" link opens the contests list of the settings in the
    /// Contest Setting Explorer.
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
            contests.Children.Add(new BLReportNode("Contests list", typeof(ContestsListReport), typeof(BLContestsListFilter)));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, contests);

            ControllersManager.Instance.RegisterController(ContestSettingExplorer.NAME, typeof(ContestSettingExplorer));
            ReportNodesManager.Instance.RegisterNode(ContestSettingExplorer.NAME, new BLReportNode("Contests list", typeof(ContestsListReport), typeof(BLContestsListFilter)));
            ReportLinksManager.Instance.RegisterLink(ContestSettingExplorer.CONTESTS_LINK, objects =>
                ControllersManager.Instance.NewControllers(new Dictionary<string, BLGUIDList>
                {
                    { ContestSettingExplorer.NAME, new BLGUIDList(objects.OfType<ContestSettingsReport>().Select(setting => (BLBaseGUID)setting.Guid)) }
                }));
        }
    }
}
