using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Games/Tournaments/Poker area: in the Server Explorer the "Poker tournaments"
    /// folder with the tournament money adjustments report, the payout tables list (create, edit,
    /// view) and the Sit'n'Go settings list (create, open); in the Player Explorer the player's
    /// tournament money adjustments.
    /// </summary>
    internal static class PokerRegistrator
    {
        public const string FOLDER = "Poker tournaments";

        public const string TM_ADJUSTMENTS = "TM adjustments";

        public const string PAYOUT_TABLES = "Payout tables";

        public const string SIT_N_GO = "Sit'n'Go settings";

        public static void Register()
        {
            var folder = new BLReportNode(FOLDER);
            folder.Children.Add(new BLReportNode(TM_ADJUSTMENTS, typeof(BLTournamentMoneyAdjustment), typeof(BLTournamentMoneyAdjustmentFilter)));
            var payoutTables = new BLReportNode(PAYOUT_TABLES, typeof(BLPayoutTablesListItem), typeof(BLPayoutTablesListFilter))
            {
                DefaultActionType = typeof(ViewPayoutTableAction)
            };
            payoutTables.TreeActionTypes.Add(typeof(CreatePayoutTableAction));
            payoutTables.RowActionTypes.Add(typeof(ViewPayoutTableAction));
            payoutTables.RowActionTypes.Add(typeof(EditPayoutTableAction));
            folder.Children.Add(payoutTables);
            var sitNGo = new BLReportNode(SIT_N_GO, typeof(BLSitNGo), typeof(BLSitNGoFilter))
            {
                DefaultActionType = typeof(OpenSitNGoSettingAction)
            };
            sitNGo.TreeActionTypes.Add(typeof(CreateSitNGoSettingAction));
            sitNGo.RowActionTypes.Add(typeof(OpenSitNGoSettingAction));
            folder.Children.Add(sitNGo);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, folder);

            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME,
                new BLReportNode(TM_ADJUSTMENTS, typeof(BLPlayerTournamentMoneyAdjustment), typeof(BLPlayerTournamentMoneyAdjustmentFilter)));
        }
    }
}
