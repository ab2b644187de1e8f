/*
 * Builds the "Poker tournaments" folder for the Server Explorer and adds two tournament-money
 * nodes to the Player Explorer, through one call to Register. The folder's children appear in the
 * order they are added, each pairing a row type with a filter type. The folder is registered only
 * after its last child and its own tree action are in place. Nodes that depend on a feature carry
 * a FeaturesSet holding a single key under FeatureOperator.And, so each depends on just that one
 * feature. Register also maps UserExplorerLink to the Player Explorer, whose controller
 * UsersRegistrator registers.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Cancel;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Windfall.TablesHistory;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Games/Tournaments/Poker area: in the Server Explorer the "Poker tournaments"
    /// folder with the tournament money adjustments report (with the satellites feature), the payout
    /// tables list (create, edit, view), the Sit'n'Go settings list (create, open, clone), the windfall
    /// settings list (create, open; with the windfall feature), the live tournaments list (create, open,
    /// clone; with the live tournaments feature), the tournament players (their logins open the Player
    /// Explorer; the prizes of a canceled tournament are distributed from its rows) and the windfall
    /// tables (send a chat message); in the Player Explorer the player's tournament money adjustments
    /// and his summary (TM adjustment of one or more players).
    /// </summary>
    internal static class PokerRegistrator
    {
        /// <summary>
        /// The node titles are public constants, and TM_ADJUSTMENTS titles both the server-wide
        /// node and the Player Explorer's node.
        /// </summary>
        public const string FOLDER = "Poker tournaments";

        public const string TM_ADJUSTMENTS = "TM adjustments";

        public const string PAYOUT_TABLES = "Payout tables";

        public const string SIT_N_GO = "Sit'n'Go settings";

        public const string LIVE_TOURNAMENTS = "Live tournaments";

        public const string WINDFALL_SETTINGS = "Windfall settings";

        public const string WINDFALL_TABLES = "Windfall tables";

        public const string TOURNAMENT_PLAYERS = "Tournament players";

        public const string PLAYER_SUMMARY = "Summary";

        public static void Register()
        {
            var folder = new BLReportNode(FOLDER);
            // The server-wide tournament money adjustments need the SATELLITES feature and have no
            // actions.
            folder.Children.Add(new BLReportNode(TM_ADJUSTMENTS, typeof(BLTournamentMoneyAdjustment), typeof(BLTournamentMoneyAdjustmentFilter))
            {
                Features = new FeaturesSet(FeatureOperator.And, new Feature(FeatureKeys.SATELLITES))
            });
            // Viewing is the default action for payout tables. Creating is offered on the node,
            // and viewing and editing are offered on rows.
            var payoutTables = new BLReportNode(PAYOUT_TABLES, typeof(BLPayoutTablesListItem), typeof(BLPayoutTablesListFilter))
            {
                DefaultActionType = typeof(ViewPayoutTableAction)
            };
            payoutTables.TreeActionTypes.Add(typeof(CreatePayoutTableAction));
            payoutTables.RowActionTypes.Add(typeof(ViewPayoutTableAction));
            payoutTables.RowActionTypes.Add(typeof(EditPayoutTableAction));
            folder.Children.Add(payoutTables);
            // Besides opening and cloning, Sit'n'Go rows carry the satellite series edit and clone
            // actions. Creating a satellite series is attached to the folder itself further down.
            var sitNGo = new BLReportNode(SIT_N_GO, typeof(BLSitNGo), typeof(BLSitNGoFilter))
            {
                DefaultActionType = typeof(OpenSitNGoSettingAction)
            };
            sitNGo.TreeActionTypes.Add(typeof(CreateSitNGoSettingAction));
            sitNGo.RowActionTypes.Add(typeof(OpenSitNGoSettingAction));
            sitNGo.RowActionTypes.Add(typeof(CloneSitNGoSettingAction));
            sitNGo.RowActionTypes.Add(typeof(EditSatelliteSeriesAction));
            sitNGo.RowActionTypes.Add(typeof(CloneSatelliteSeriesAction));
            folder.Children.Add(sitNGo);
            // Windfall settings need the WINDFALL feature, and Open is both their default and
            // their only row action.
            var windfallSettings = new BLReportNode(WINDFALL_SETTINGS, typeof(BLPokerWindfallSettings), typeof(BLPokerWindfallSettingsFilter))
            {
                DefaultActionType = typeof(OpenPokerWindfallSettingsAction),
                Features = new FeaturesSet(FeatureOperator.And, new Feature(FeatureKeys.WINDFALL))
            };
            windfallSettings.TreeActionTypes.Add(typeof(CreatePokerWindfallSettingsAction));
            windfallSettings.RowActionTypes.Add(typeof(OpenPokerWindfallSettingsAction));
            folder.Children.Add(windfallSettings);
            // Live tournaments need the POKER_LIVE_TOURNAMENTS feature. Their rows offer open, the
            // default, and clone.
            var liveTournaments = new BLReportNode(LIVE_TOURNAMENTS, typeof(BLLiveTournament), typeof(BLLiveTournamentFilter))
            {
                DefaultActionType = typeof(OpenLiveTournamentSettingAction),
                Features = new FeaturesSet(FeatureOperator.And, new Feature(FeatureKeys.POKER_LIVE_TOURNAMENTS))
            };
            liveTournaments.TreeActionTypes.Add(typeof(CreateLiveTournamentSettingAction));
            liveTournaments.RowActionTypes.Add(typeof(OpenLiveTournamentSettingAction));
            liveTournaments.RowActionTypes.Add(typeof(CloneLiveTournamentSettingAction));
            folder.Children.Add(liveTournaments);
            // Tournament players have no default action. Their rows offer a bonus for the player
            // and the prize distribution.
            var tournamentPlayers = new BLReportNode(TOURNAMENT_PLAYERS, typeof(BLTournamentPlayers), typeof(BLTournamentPlayersFilter));
            tournamentPlayers.RowActionTypes.Add(typeof(GiveBonusForTournamentPlayerAction));
            tournamentPlayers.RowActionTypes.Add(typeof(DistributePrizesAction));
            folder.Children.Add(tournamentPlayers);
            // Every UserExplorerLink opens the Player Explorer on the link's Id. The lambda casts
            // the link to ExplorerLink, and that cast throws InvalidCastException for a link not
            // derived from it.
            ActionManager.Instance.OpenExplorerAction.RegisterExplorer(typeof(UserExplorerLink), PlayerExplorer.NAME, link => ((ExplorerLink)link).Id);
            // Unlike the windfall settings, the windfall tables carry no feature set. Their only
            // row action sends a chat message.
            var windfallTables = new BLReportNode(WINDFALL_TABLES, typeof(BLPokerWindfallTable), typeof(BLPokerWindfallTableFilter));
            windfallTables.RowActionTypes.Add(typeof(SendChatMessageWindfallTableAction));
            folder.Children.Add(windfallTables);
            // This is added after all the children, as a tree action of the folder itself rather
            // than of any child node.
            folder.TreeActionTypes.Add(typeof(CreateSatelliteSeriesAction));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, folder);

            // The Player Explorer's node uses player-specific row and filter types under the same
            // SATELLITES requirement as the server-wide node.
            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME,
                new BLReportNode(TM_ADJUSTMENTS, typeof(BLPlayerTournamentMoneyAdjustment), typeof(BLPlayerTournamentMoneyAdjustmentFilter))
                {
                    Features = new FeaturesSet(FeatureOperator.And, new Feature(FeatureKeys.SATELLITES))
                });
            // The player's summary has no default action. Its rows offer a tournament money
            // adjustment for one player, one for several players, and adding remote activity.
            var summary = new BLReportNode(PLAYER_SUMMARY, typeof(BLPlayerSummaryInfo), typeof(BLPlayerSummaryInfoFilter));
            summary.RowActionTypes.Add(typeof(AdjustTournamentMoneyAction));
            summary.RowActionTypes.Add(typeof(TournamentMoneyMultiAdjustmentAction));
            summary.RowActionTypes.Add(typeof(AddRemoteActivityAction));
            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME, summary);
        }
    }
}
