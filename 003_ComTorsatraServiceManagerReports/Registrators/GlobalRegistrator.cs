using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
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
        public static void Register()
        {
            var awards = new BLReportNode("Player awards");
            var medals = new BLReportNode("Medals", typeof(BLMedalListItem), typeof(BLMedalFilter)) { DefaultActionType = typeof(EditMedalAction) };
            medals.TreeActionTypes.Add(typeof(CreateMedalAction));
            AddAll(medals.RowActionTypes, typeof(CreateMedalGridAction), typeof(EditMedalAction), typeof(DeleteMedalAction),
                   typeof(ActivateMedalAction), typeof(DeactivateMedalAction));
            awards.Children.Add(medals);
            awards.Children.Add(new BLReportNode("Awarded players", typeof(BLPlayerAward), typeof(BLPlayerAwardFilter)));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, awards);

            var news = new BLReportNode("News", typeof(BLNewsListItem), typeof(BLNewsFilter)) { DefaultActionType = typeof(EditNewsAction) };
            news.TreeActionTypes.Add(typeof(CreateNewsAction));
            AddAll(news.RowActionTypes, typeof(EditNewsAction), typeof(CloneNewsAction), typeof(DeleteNewsAction),
                   typeof(PublishNewsAction), typeof(NewsArchiveAction));
            var cashier = new BLReportNode("Cashier");
            cashier.Children.Add(new BLReportNode("Payment systems", typeof(BLPaymentSystemSettingsRow), typeof(BLPaymentSystemSettingsFilter)));
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, cashier);

            var tools = new BLReportNode("Tools");
            tools.Children.Add(news);
            ReportNodesManager.Instance.RegisterNode(ServerExplorer.NAME, tools);

            // A player's awards, in the explorer a player link opens.
            ReportNodesManager.Instance.RegisterNode(PlayerExplorer.NAME, new BLReportNode("Awards", typeof(BLPlayerAwardForPlayer), typeof(BLPlayerAwardFilter)));

            ControllersManager.Instance.RegisterController(MedalExplorer.NAME, typeof(MedalExplorer));
            ReportNodesManager.Instance.RegisterNode(MedalExplorer.NAME, new BLReportNode("Awarded players", typeof(BLPlayerAward), typeof(BLPlayerAwardFilter)));
            ReportLinksManager.Instance.RegisterLink(MedalExplorer.AWARD_COUNT_LINK, objects =>
                ControllersManager.Instance.NewControllers(new Dictionary<string, BLGUIDList>
                {
                    { MedalExplorer.NAME, new BLGUIDList(objects.OfType<BLMedalListItem>().Select(medal => (BLBaseGUID)medal.Guid)) }
                }));
        }

        private static void AddAll(IList<System.Type> list, params System.Type[] types)
        {
            foreach (var type in types)
            {
                list.Add(type);
            }
        }
    }
}
