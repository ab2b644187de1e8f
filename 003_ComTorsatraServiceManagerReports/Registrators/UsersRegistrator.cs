/*
 * Builds the user-related report trees. Register runs three steps in a fixed order: Server
 * Explorer folders, then the Player Explorer, then the Affiliate Explorer. Each explorer step
 * first registers the explorer's controller with ControllersManager, then maps its link type to it
 * through OpenExplorerAction, and finally registers nodes under the explorer's name. Revenue
 * adjustments, chargebacks and campaigns appear twice, under the server-wide "Affiliates" folder
 * and at the Affiliate Explorer's top level, with identical row and filter types. The other
 * registrators also add nodes under the same explorer names.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Find;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Avatars.Pack;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Referring.ReferredPlayers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.AffiliateRevenueAdjustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.Chargebacks;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.SummaryInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.PersonalInfo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Users area. In the Server Explorer: the "Players" folder (registration
    /// settings; the players' limits, pseudonyms and avatar packs with their actions), the "Fraud
    /// control" folder (suspicion and Iovation settings) and the "Affiliates" folder (affiliates
    /// with their revenue adjustment and registration, adjustments, chargebacks, campaigns). The
    /// Player Explorer (personal data, referred players) and the Affiliate Explorer (summary,
    /// personal data, adjustments, chargebacks, campaigns), which player and affiliate links open.
    /// </summary>
    internal static class UsersRegistrator
    {
        /// <summary>
        /// Each step works only on nodes it creates itself, and none reads anything another step
        /// set up.
        /// </summary>
        public static void Register()
        {
            RegisterServerExplorer();
            RegisterPlayerExplorer();
            RegisterAffiliateExplorer();
        }

        private static void RegisterServerExplorer()
        {
            // Registration settings have no report of their own. They are edited through a tree
            // action on the "Players" folder.
            var players = new BLReportNode("Players");
            players.TreeActionTypes.Add(typeof(EditRegistrationSettingsAction));
            // EditGameRestrictionsAction is both the default and the only row action for
            // PlayersRestrictionsReport rows.
            var limits = new BLReportNode("Players' limits", typeof(PlayersRestrictionsReport), typeof(PlayersRestrictionsFilter)) { DefaultActionType = typeof(EditGameRestrictionsAction) };
            limits.RowActionTypes.Add(typeof(EditGameRestrictionsAction));
            players.Children.Add(limits);
            // Pseudonyms have no default action: they are loaded through the node and deleted from
            // rows.
            var pseudonyms = new BLReportNode("Pseudonyms", typeof(BLPseudonym), typeof(BLPseudonymsFilter));
            pseudonyms.TreeActionTypes.Add(typeof(LoadPseudonymsAction));
            pseudonyms.RowActionTypes.Add(typeof(DeletePseudonymsAction));
            players.Children.Add(pseudonyms);
            // Avatar packs need the AVATARS feature. Editing is the default, and rows also offer
            // viewing and publishing.
            var avatars = new BLReportNode("Avatar packs", typeof(BLAvatarsPackListItem), typeof(BLAvatarsPacksFilter))
            {
                DefaultActionType = typeof(EditAvatarsPackAction),
                Features = new FeaturesSet(FeatureOperator.And, new Feature(FeatureKeys.AVATARS))
            };
            avatars.TreeActionTypes.Add(typeof(CreateAvatarsPackAction));
            avatars.RowActionTypes.Add(typeof(EditAvatarsPackAction));
            avatars.RowActionTypes.Add(typeof(ViewAvatarsPackAction));
            avatars.RowActionTypes.Add(typeof(PublishAvatarsPacksAction));
            players.Children.Add(avatars);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, players);

            // Both fraud settings lists follow one pattern: the edit action is the default and the
            // only row action.
            var fraudControl = new BLReportNode("Fraud control");
            var suspicion = new BLReportNode("Suspicion settings", typeof(BLSuspicionSettings), typeof(BLSuspicionSettingsFilter)) { DefaultActionType = typeof(EditSuspicionSettingsAction) };
            suspicion.RowActionTypes.Add(typeof(EditSuspicionSettingsAction));
            fraudControl.Children.Add(suspicion);
            var iovation = new BLReportNode("Iovation settings", typeof(BLIovationSettings), typeof(BLIovationSettingsFilter)) { DefaultActionType = typeof(EditIovationSettingsAction) };
            iovation.RowActionTypes.Add(typeof(EditIovationSettingsAction));
            fraudControl.Children.Add(iovation);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, fraudControl);

            // The folder and its first child are both titled "Affiliates". The child lists
            // BLWebmasterSummaryInfo rows, the same type as the Affiliate Explorer's "Summary".
            var affiliates = new BLReportNode("Affiliates");
            var summaries = new BLReportNode("Affiliates", typeof(BLWebmasterSummaryInfo), typeof(BLWebmasterSummaryInfoFilter));
            // Creating an affiliate is offered on the node. Rows get
            // ServerRevenueAdjustmentAction, whereas the Affiliate Explorer's summary uses
            // AffiliateRevenueAdjustmentAction.
            summaries.TreeActionTypes.Add(typeof(CreateAffiliateAction));
            summaries.RowActionTypes.Add(typeof(ServerRevenueAdjustmentAction));
            affiliates.Children.Add(summaries);
            // These three list nodes carry no actions.
            affiliates.Children.Add(new BLReportNode("Revenue adjustments", typeof(BLAccAffAdjustment), typeof(BLAccAffAdjustmentsFilter)));
            affiliates.Children.Add(new BLReportNode("Chargebacks", typeof(BLAccAffiliateChargeback), typeof(BLAccAffiliateChargebacksFilter)));
            affiliates.Children.Add(new BLReportNode("Campaigns", typeof(BLCampaign), typeof(BLCampaignsFilter)));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, affiliates);
        }

        private static void RegisterPlayerExplorer()
        {
            // The controller is registered first. PlayerExplorerLink is then mapped to the
            // explorer, casting the link to ExplorerLink and opening on its Id.
            ControllersManager.Instance.RegisterController(PlayerExplorer.NAME, typeof(PlayerExplorer));
            ActionManager.Instance.OpenExplorerAction.RegisterExplorer(typeof(PlayerExplorerLink), PlayerExplorer.NAME, link => ((ExplorerLink)link).Id);
            // "Player" has no row type of its own. Personal data are edited through its tree
            // action, and referred players are listed as its child.
            var player = new BLReportNode("Player");
            player.TreeActionTypes.Add(typeof(EditPlayerPersonalAction));
            player.Children.Add(new BLReportNode("Referred players", typeof(BLReferredPlayer), typeof(BLReferredPlayersFilter)));
            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME, player);
        }

        private static void RegisterAffiliateExplorer()
        {
            // This follows the Player Explorer pattern, with AffiliateExplorerLink opening the
            // Affiliate Explorer on the link's Id.
            ControllersManager.Instance.RegisterController(AffiliateExplorer.NAME, typeof(AffiliateExplorer));
            ActionManager.Instance.OpenExplorerAction.RegisterExplorer(typeof(AffiliateExplorerLink), AffiliateExplorer.NAME, link => ((ExplorerLink)link).Id);
            // Summary rows offer the affiliate's revenue adjustment and creating a promo code for
            // that affiliate. The affiliate's promo code list itself is registered by
            // GlobalRegistrator.
            var summary = new BLReportNode("Summary", typeof(BLWebmasterSummaryInfo), typeof(BLWebmasterSummaryInfoFilter));
            summary.RowActionTypes.Add(typeof(AffiliateRevenueAdjustmentAction));
            summary.RowActionTypes.Add(typeof(CreatePromotionalCodeForAffiliateAction));
            ReportNodesManager.Instance.RegisterNode(AffiliateExplorer.NAME, summary);
            // The remaining nodes go straight to the explorer's top level, without a folder and
            // without actions.
            ReportNodesManager.Instance.RegisterNode(AffiliateExplorer.NAME, new BLReportNode("Personal data", typeof(BLWebmasterPersonal), typeof(BLWebmasterPersonalFilter)));
            ReportNodesManager.Instance.RegisterNode(AffiliateExplorer.NAME, new BLReportNode("Revenue adjustments", typeof(BLAccAffAdjustment), typeof(BLAccAffAdjustmentsFilter)));
            ReportNodesManager.Instance.RegisterNode(AffiliateExplorer.NAME, new BLReportNode("Chargebacks", typeof(BLAccAffiliateChargeback), typeof(BLAccAffiliateChargebacksFilter)));
            ReportNodesManager.Instance.RegisterNode(AffiliateExplorer.NAME, new BLReportNode("Campaigns", typeof(BLCampaign), typeof(BLCampaignsFilter)));
        }
    }
}
