using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The Poker settings lists as the Server Explorer opens them, and their row actions.
    /// </summary>
    public class PokerSettingsTests
    {
        private static BLReportNode Node(string caption) =>
            ReportNodesManager.Instance.GetNodes(ServerExplorer.NAME).Single(n => n.Caption == PokerRegistrator.FOLDER).Children.Single(n => n.Caption == caption);

        private static async Task<ServerExplorer> Open(IServer server, string caption)
        {
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, Node(caption));
            return explorer;
        }

        private static ActionState State(IAction action, ServerExplorer explorer, BLBase row)
        {
            explorer.SetSelectedObjects(new[] { row });
            return action.CheckActionState(new ActionArgs(explorer, false));
        }

        [Fact]
        public async Task PayoutTablesListShowsTheStoredTablesAndOffersEditOnlyWhileEditable()
        {
            var server = await PokerSession.Login();
            var name = "Poker list " + Guid.NewGuid();
            var created = await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable(name, BLFloatPayoutTable.GetDefaultColumns(), null));
            Assert.True(created.IsLoaded);

            // T16-T18: the list, its tree action (create) and row actions (view by default, edit).
            var node = Node(PokerRegistrator.PAYOUT_TABLES);
            Assert.IsType<CreatePayoutTableAction>(node.TreeActions.Single());
            Assert.IsType<ViewPayoutTableAction>(node.DefaultAction);
            var explorer = await Open(server, PokerRegistrator.PAYOUT_TABLES);
            var row = explorer.Rows.Cast<BLPayoutTablesListItem>().Single(r => r.Name == name);
            Assert.Equal(PayoutStructureType.CashByPlace, row.StructureTypeId);
            var edit = node.RowActions.OfType<EditPayoutTableAction>().Single();
            Assert.Equal(ActionState.Normal, State(edit, explorer, row));

            // Once a setting uses the table it is listed as not editable, and edit is disabled.
            var setting = new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = "Uses " + name };
            setting.SetPayoutTable(PayoutStructureType.CashByPlace, row.Guid.GetBase());
            Assert.True(await new TournamentSettingRepository(server).Save(setting));
            await explorer.LoadReport();
            row = explorer.Rows.Cast<BLPayoutTablesListItem>().Single(r => r.Name == name);
            Assert.False(row.Editable);
            Assert.Equal(ActionState.Disabled, State(edit, explorer, row));
        }

        [Fact]
        public async Task SitNGoListShowsTheSitNGoSettingsAndOpensForEditingOnlyVirginOrClosedOnes()
        {
            var server = await PokerSession.Login();
            var statuses = SessionDataCache.Instance[server].Constants.TourneySettingsStatuses;
            var name = "SnG " + Guid.NewGuid();
            var repository = new TournamentSettingRepository(server);
            Assert.True(await repository.Save(new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = name, Status = statuses.Virgin, BuyIn = 10m, Fee = 1m }));
            Assert.True(await repository.Save(new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = name + " running", Status = statuses.Active }));
            Assert.True(await repository.Save(new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = name + " satellite", Status = statuses.Virgin, SeriesId = new BLBaseGUID("series-1") }));
            Assert.True(await repository.Save(new BLTournamentSetting(TourneyTypes.Regular, server) { Name = name + " regular", Status = statuses.Virgin }));

            // T1: only Sit'n'Go settings are listed, with the buy-in as "buy-in + fee".
            var explorer = await Open(server, PokerRegistrator.SIT_N_GO);
            var rows = explorer.Rows.Cast<BLSitNGo>().Where(r => r.Name.StartsWith(name)).OrderBy(r => r.Name).ToList();
            Assert.Equal(new[] { name, name + " running", name + " satellite" }, rows.Select(r => r.Name));
            Assert.Equal("10 + 1", rows[0].BuyInCostDetails);
            Assert.Equal(TournamentType.Poker, rows[0].TournamentType);

            // T2: the admin may edit, but only a Virgin or Closed setting of no satellite series opens
            // for editing; an admin with neither permission cannot open it at all.
            var logic = new OpenTournamentSettingActionLogic(server, TourneyTypes.SitAndGo);
            Assert.True(logic.EditSettingEnabled(rows[0]));
            Assert.False(logic.EditSettingEnabled(rows[1]));
            Assert.False(logic.EditSettingEnabled(rows[2]));
            var siteAdmin = await ServerManager.Instance.Login(PokerSession.Url, "siteadmin", "siteadmin");
            Assert.Throws<TorsatraException>(() => new OpenTournamentSettingActionLogic(siteAdmin, TourneyTypes.SitAndGo).Call(rows[0]));
            Assert.IsType<OpenSitNGoSettingAction>(Node(PokerRegistrator.SIT_N_GO).DefaultAction);
            Assert.IsType<CreateSitNGoSettingAction>(Node(PokerRegistrator.SIT_N_GO).TreeActions.Single());
        }
    }
}
