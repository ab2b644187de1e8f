using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Games/Tournaments/Poker area: in the Server Explorer the "Poker tournaments"
    /// folder with the tournament money adjustments report; in the Player Explorer the player's
    /// tournament money adjustments.
    /// </summary>
    internal static class PokerRegistrator
    {
        public const string FOLDER = "Poker tournaments";

        public const string TM_ADJUSTMENTS = "TM adjustments";

        public static void Register()
        {
            var folder = new BLReportNode(FOLDER);
            folder.Children.Add(new BLReportNode(TM_ADJUSTMENTS, typeof(BLTournamentMoneyAdjustment), typeof(BLTournamentMoneyAdjustmentFilter)));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, folder);

            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME,
                new BLReportNode(TM_ADJUSTMENTS, typeof(BLPlayerTournamentMoneyAdjustment), typeof(BLPlayerTournamentMoneyAdjustmentFilter)));
        }
    }
}
