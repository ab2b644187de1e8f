using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.PrivateTables;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.ChangeStatus;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.Edit;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.RakeStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.TableGroups;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the club games area: in the Server Explorer the "Poker settings" folder, whose tree
    /// actions open the poker games settings (timeouts and delays) and the game clients appearance, with the rake structure list
    /// (create, edit and view rake structures), the poker table list (enable and disable table
    /// groups; create a table group or boost pool, open, clone and tag table groups), the private tables settings (open the linked rake structure) and the quick seat blocks
    /// (activate, deactivate, delete, and manage or clone a block in its category's editor); and the "Poker
    /// history" folder with the poker table history (open a table's settings).
    /// </summary>
    internal static class ClubGamesRegistrator
    {
        public static void Register()
        {
            var pokerSettings = new BLReportNode("Poker settings");
            pokerSettings.TreeActionTypes.Add(typeof(PokerTimeoutsSettingsAction));
            pokerSettings.TreeActionTypes.Add(typeof(EditGameClientsAppearanceAction));
            var rakeStructures = new BLReportNode("Rake structures", typeof(BLRakeStructureListItem), typeof(BLRakeStructureFilter))
            {
                DefaultActionType = typeof(EditRakeStructureAction)
            };
            rakeStructures.TreeActionTypes.Add(typeof(CreateRakeStructureAction));
            rakeStructures.RowActionTypes.Add(typeof(EditRakeStructureAction));
            rakeStructures.RowActionTypes.Add(typeof(ViewRakeStructureAction));
            pokerSettings.Children.Add(rakeStructures);
            var pokerTables = new BLReportNode("Poker tables", typeof(PokerTableReport), typeof(PokerTableReportFilter))
            {
                DefaultActionType = typeof(OpenPokerAction)
            };
            pokerTables.TreeActionTypes.Add(typeof(CreatePokerTableGroupAction));
            pokerTables.TreeActionTypes.Add(typeof(CreatePokerBoostPoolAction));
            pokerTables.RowActionTypes.Add(typeof(OpenPokerTableGroupAction));
            pokerTables.RowActionTypes.Add(typeof(ClonePokerTableGroupAction));
            pokerTables.RowActionTypes.Add(typeof(EditPokerTableGroupTagsAction));
            pokerTables.RowActionTypes.Add(typeof(EnablePokerTableGroup));
            pokerTables.RowActionTypes.Add(typeof(DisablePokerTableGroup));
            pokerSettings.Children.Add(pokerTables);
            var privateTables = new BLReportNode("Private tables settings", typeof(BLPokerPrivateTablesSetting), typeof(BLPokerPrivateTablesSettingFilter));
            privateTables.RowActionTypes.Add(typeof(OpenRakeStructureAction));
            pokerSettings.Children.Add(privateTables);
            var quickSeats = new BLReportNode("Quick seats", typeof(QuickSeatBlockReport), typeof(QuickSeatBlockReportFilter));
            quickSeats.RowActionTypes.Add(typeof(ActivateQuickSeatAction));
            quickSeats.RowActionTypes.Add(typeof(DeactivateQuickSeatAction));
            quickSeats.RowActionTypes.Add(typeof(DeleteQuickSeatAction));
            quickSeats.RowActionTypes.Add(typeof(ManageQuickSeatsAction));
            quickSeats.RowActionTypes.Add(typeof(CloneQuickSeatAction));
            pokerSettings.Children.Add(quickSeats);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, pokerSettings);

            var pokerHistory = new BLReportNode("Poker history");
            var pokerTableHistory = new BLReportNode("Poker table history", typeof(PokerTableGroupHistoryReport), typeof(PokerTableHistoryForServerReportFilter));
            pokerTableHistory.RowActionTypes.Add(typeof(OpenPokerTableGroupAction));
            pokerHistory.Children.Add(pokerTableHistory);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, pokerHistory);
        }
    }
}
