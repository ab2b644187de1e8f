using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the club games area: in the Server Explorer the "Poker settings" folder, whose tree
    /// action opens the poker games settings (timeouts and delays), with the rake structure list
    /// (create, edit and view rake structures).
    /// </summary>
    internal static class ClubGamesRegistrator
    {
        public static void Register()
        {
            var pokerSettings = new BLReportNode("Poker settings");
            pokerSettings.TreeActionTypes.Add(typeof(PokerTimeoutsSettingsAction));
            var rakeStructures = new BLReportNode("Rake structures", typeof(BLRakeStructureListItem), typeof(BLRakeStructureFilter))
            {
                DefaultActionType = typeof(EditRakeStructureAction)
            };
            rakeStructures.TreeActionTypes.Add(typeof(CreateRakeStructureAction));
            rakeStructures.RowActionTypes.Add(typeof(EditRakeStructureAction));
            rakeStructures.RowActionTypes.Add(typeof(ViewRakeStructureAction));
            pokerSettings.Children.Add(rakeStructures);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, pokerSettings);
        }
    }
}
