/*
 * Builds and registers the Global area's report trees through one call to Register. Each
 * BLReportNode is either a folder with only a title, or a title paired with a row type and a
 * filter type. Tree actions belong to the node, row actions to its rows, and DefaultActionType
 * names the row action run by default. Nodes go to ReportNodesManager under an explorer's name,
 * controllers go to ControllersManager, and link handlers go to OpenExplorerAction and
 * ReportLinksManager, each through its Instance singleton. The Player and Affiliate explorers
 * filled here also receive nodes from the other registrators.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PromotionalCodes;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.PromotionalCodes;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.Reports.Registrators
{
    /// <summary>
    /// Registers the Global area: in the Server Explorer the "Player awards" folder with the medal
    /// list (create, edit, delete, activate and deactivate medals) and the award list, the "Cashier"
    /// folder with the payment systems list, and the "Tools" folder with the news list (add, edit,
    /// clone, delete, publish and archive news); the medal list's "Issued" link, which opens the
    /// Medal Explorer on the awards of the chosen medals; a player's awards in the Player Explorer.
    /// </summary>
    internal static class GlobalRegistrator
    {
        /// <summary>
        /// Each folder is built completely, with its children and actions, before it is passed to
        /// RegisterNode. The method then goes on to the next folder.
        /// </summary>
        public static void Register()
        {
            var awards = new BLReportNode("Player awards");
            // EditMedalAction is both the medal list's default action and one of its row actions,
            // so the default is also offered explicitly on each row.
            var medals = new BLReportNode("Medals", typeof(BLMedalListItem), typeof(BLMedalFilter)) { DefaultActionType = typeof(EditMedalAction) };
            medals.TreeActionTypes.Add(typeof(CreateMedalAction));
            // AddAll keeps the order written here, so the row actions are added in exactly this
            // sequence after the tree action CreateMedalAction.
            AddAll(medals.RowActionTypes, typeof(CreateMedalGridAction), typeof(EditMedalAction), typeof(DeleteMedalAction),
                   typeof(ActivateMedalAction), typeof(DeactivateMedalAction));
            awards.Children.Add(medals);
            // This pairs BLPlayerAward rows with BLPlayerAwardFilter, the same pair that the Medal
            // Explorer's node registers further down.
            awards.Children.Add(new BLReportNode("Awarded players", typeof(BLPlayerAward), typeof(BLPlayerAwardFilter)));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, awards);

            // The news node is only created here. It is registered later as a child of the "Tools"
            // folder, never on its own.
            var news = new BLReportNode("News", typeof(BLNewsListItem), typeof(BLNewsFilter)) { DefaultActionType = typeof(EditNewsAction) };
            news.TreeActionTypes.Add(typeof(CreateNewsAction));
            AddAll(news.RowActionTypes, typeof(EditNewsAction), typeof(CloneNewsAction), typeof(DeleteNewsAction),
                   typeof(PublishNewsAction), typeof(NewsArchiveAction));
            var cashier = new BLReportNode("Cashier");
            // The payment systems list offers a single action, editing, which serves as both its
            // default and its only row action.
            var paymentSystems = new BLReportNode("Payment systems", typeof(BLPaymentSystemSettingsRow), typeof(BLPaymentSystemSettingsFilter))
            {
                DefaultActionType = typeof(EditPaymentSystemSettingsAction)
            };
            paymentSystems.RowActionTypes.Add(typeof(EditPaymentSystemSettingsAction));
            cashier.Children.Add(paymentSystems);
            // The server-wide list uses BLPromoCodeListItem rows. The Affiliate Explorer's list
            // below shares BLPromoCodeListFilter but has its own row type and its own affiliate
            // actions.
            var promoCodes = new BLReportNode("Promotional codes", typeof(BLPromoCodeListItem), typeof(BLPromoCodeListFilter)) { DefaultActionType = typeof(OpenPromotionalCodeAction) };
            promoCodes.TreeActionTypes.Add(typeof(CreatePromotionalCodeAction));
            AddAll(promoCodes.RowActionTypes, typeof(OpenPromotionalCodeAction), typeof(ActivatePromotionalCodeAction), typeof(DeactivatePromotionalCodeAction));
            cashier.Children.Add(promoCodes);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, cashier);

            var tools = new BLReportNode("Tools");
            tools.Children.Add(news);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, tools);

            // A player's awards, in the explorer a player link opens.
            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME, new BLReportNode("Awards", typeof(BLPlayerAwardForPlayer), typeof(BLPlayerAwardFilter)));

            // An affiliate's promotional codes, in the Affiliate Explorer.
            var affiliatePromoCodes = new BLReportNode("Promotional codes", typeof(BLPromoCodeListItemForAffiliate), typeof(BLPromoCodeListFilter))
            {
                DefaultActionType = typeof(OpenAffiliatePromotionalCodeAction)
            };
            // These are the affiliate counterparts of the server-wide promo code actions. The open
            // action is also the node's default.
            AddAll(affiliatePromoCodes.RowActionTypes, typeof(OpenAffiliatePromotionalCodeAction), typeof(ActivateAffiliatePromotionalCodeAction),
                   typeof(DeactivateAffiliatePromotionalCodeAction));
            ReportNodesManager.Instance.RegisterNode(AffiliateExplorer.NAME, affiliatePromoCodes);

            // The clan tables: server-wide in the "Clans" folder, and one clan's in the explorer a
            // clan link opens; each row's settings open read-only.
            var clans = new BLReportNode("Clans");
            // The server-wide history and the one-clan history below share ClanTablesHistoryReport
            // rows and ViewClanTableAction. They differ only in their filter:
            // ClanTablesHistoryReportServerFilter here, ClanTablesHistoryReportClanFilter in the
            // Clan Explorer.
            var tablesHistory = new BLReportNode("Tables history", typeof(ClanTablesHistoryReport), typeof(ClanTablesHistoryReportServerFilter));
            tablesHistory.RowActionTypes.Add(typeof(ViewClanTableAction));
            clans.Children.Add(tablesHistory);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, clans);
            // The Clan Explorer's controller is registered before InitiatorExplorerLink is mapped
            // to it. Opening such a link casts it to ExplorerLink and uses its Id as the
            // explorer's object.
            ControllersManager.Instance.RegisterController(ClanExplorer.NAME, typeof(ClanExplorer));
            ActionManager.Instance.OpenExplorerAction.RegisterExplorer(typeof(InitiatorExplorerLink), ClanExplorer.NAME, link => ((ExplorerLink)link).Id);
            // This node has no folder and is registered directly at the Clan Explorer's top level.
            var clanTablesHistory = new BLReportNode("Tables history", typeof(ClanTablesHistoryReport), typeof(ClanTablesHistoryReportClanFilter));
            clanTablesHistory.RowActionTypes.Add(typeof(ViewClanTableAction));
            ReportNodesManager.Instance.RegisterNode(ClanExplorer.NAME, clanTablesHistory);

            // The Medal Explorer gets its controller and a single node listing the awarded
            // players.
            ControllersManager.Instance.RegisterController(MedalExplorer.NAME, typeof(MedalExplorer));
            ReportNodesManager.Instance.RegisterNode(MedalExplorer.NAME, new BLReportNode("Awarded players", typeof(BLPlayerAward), typeof(BLPlayerAwardFilter)));
            // The handler keeps only the BLMedalListItem objects among those passed, converts each
            // Guid to BLBaseGUID, and asks ControllersManager for new Medal Explorer controllers
            // over that list. For example, two medal rows plus one other object yield a list of
            // two GUIDs. If no medals are passed, the list is empty.
            ReportLinksManager.Instance.RegisterLink(MedalExplorer.AWARD_COUNT_LINK, objects =>
                ControllersManager.Instance.NewControllers(new Dictionary<string, BLGUIDList>
                {
                    { MedalExplorer.NAME, new BLGUIDList(objects.OfType<BLMedalListItem>().Select(medal => (BLBaseGUID)medal.Guid)) }
                }));
        }

        /// <summary>
        /// Appends the types in the order given, and an empty argument list adds nothing. A null
        /// list throws NullReferenceException on the first Add.
        /// </summary>
        private static void AddAll(IList<System.Type> list, params System.Type[] types)
        {
            foreach (var type in types)
            {
                list.Add(type);
            }
        }
    }
}
