/*
 * Checks the clan tables history report from both of its entry points. The server explorer filters
 * by clan name and creator, while a clan explorer fixes the filter to the clan ids it was loaded
 * with. The file also builds the read-only clan table settings view model the way the row action
 * does, and checks how it maps the server's table record, including an unknown table.
 */
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Common;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History.View;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    public class ClansTests
    {
        /// <summary>
        /// For the server explorer, the clan and creator names pass through to the transport as
        /// owner and creator, with no owner ids. A clan explorer sends its clan's guid instead and
        /// leaves Clan out of its order properties.
        /// </summary>
        [Fact]
        public async Task ClanTablesHistoryFiltersByClanAndCreatorServerWideAndByTheClansOfItsExplorer()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Clans", "Tables history"));
            var filter = (ClanTablesHistoryReportServerFilter)explorer.CurrentFilter;
            // A range open at both ends, so no row is excluded by date.
            filter.DatePeriod = new BLDateTimeRange(null, null);
            filter.Clan = "Sharks";
            filter.Creator = "owner1";
            // GetTransport is checked before loading to see the request as it is sent: the clan
            // name becomes owner, the creator stays creator, and ownerGuids stays null.
            var transport = (TPokerTableFilter)filter.GetTransport();
            Assert.Equal("Sharks", transport.owner);
            Assert.Equal("owner1", transport.creator);
            Assert.Null(transport.ownerGuids);
            await explorer.LoadReport();
            var sharks = (ClanTablesHistoryReport)Assert.Single(explorer.Rows);
            // The five fields are compared as one tuple, so a mismatch reports all of them
            // together.
            Assert.Equal(("Sharks den", "Player owner1", "Sharks", 380m, 19m), (sharks.Name, sharks.Creator, sharks.Clan.Name, sharks.Pot.Value, sharks.Rake.Value));
            // The same clan with another creator finds nothing, so both conditions apply at once.
            filter.Creator = "owner2";
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);

            var clan = new ClanExplorer();
            // The clan explorer is loaded with one clan guid before the node opens, and its filter
            // takes the owner id from that list.
            clan.Load(new BLGUIDList(new[] { new BLBaseGUID("clan-2") }));
            await GlobalSession.Open(server, GlobalSession.Node(ClanExplorer.NAME, "Tables history"), clan);
            var clanFilter = (ClanTablesHistoryReportClanFilter)clan.CurrentFilter;
            Assert.Equal("clan-2", ((TPokerTableFilter)clanFilter.GetTransport()).ownerGuids.Single().value);
            Assert.DoesNotContain("Clan", clanFilter.GetOrderProperties());
            clanFilter.DatePeriod = new BLDateTimeRange(null, null);
            await clan.LoadReport();
            Assert.Equal("Dolphins pool", ((ClanTablesHistoryReport)Assert.Single(clan.Rows)).Name);
        }

        /// <summary>
        /// Builds the data the view clan table action builds, loads one table's settings read-only,
        /// and then tries an id the server does not know.
        /// </summary>
        [Fact]
        public async Task ClanTableSettingsLoadReadOnlyFromTheServerAndTheTablesHistoryRowsOfferThem()
        {
            var server = await GlobalSession.Login();
            // The action must be offered on the rows of both the server explorer's node and the
            // clan explorer's node.
            Assert.Contains(typeof(ViewClanTableAction), GlobalSession.Node(ServerExplorer.NAME, "Clans", "Tables history").RowActionTypes);
            Assert.Contains(typeof(ViewClanTableAction), GlobalSession.Node(ClanExplorer.NAME, "Tables history").RowActionTypes);

            // The data as ViewClanTableAction builds it before it opens the window.
            var sessionData = SessionDataCache.Instance[server];
            var dictionaries = AllDictionaries.Instance.GetDictionaries(server);
            var data = new ClanTableSettingsData
            {
                Games = sessionData.GamesConfig.GamesDictionary,
                MoneyFormat = sessionData.ServerFormatProvider.GetWalletFormat(PocketType.Cash, new BLBaseGUID("wallet-usd")),
                ChatAccessNames = dictionaries.GetDictionary("DYID_CHAT_ACCESSIBILITY"),
                InitiatorTypeNames = dictionaries.GetDictionary("DYID_INITIATOR_TYPE")
            };
            // The settings of a table of the history, by the row's id as the action opens them.
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Clans", "Tables history"));
            ((ClanTablesHistoryReportServerFilter)explorer.CurrentFilter).DatePeriod = new BLDateTimeRange(null, null);
            ((ClanTablesHistoryReportServerFilter)explorer.CurrentFilter).Clan = "Sharks";
            await explorer.LoadReport();
            // The row's Guid serves as the table id; Assert.Single proves the Sharks filter left
            // exactly one table.
            var viewModel = new ClanTableSettingsViewModel(Assert.Single(explorer.Rows).Guid, data, new ClanTableSettingsService(server));
            await viewModel.Load();
            Assert.True(viewModel.IsReadOnly && viewModel.RakeStructureViewModel.IsReadOnly);
            Assert.Equal(("Sharks", "Sharks den", "Texas Hold'em No Limit", "USD"), (viewModel.ClanName, viewModel.TableName, viewModel.GameType, viewModel.Currency));
            // Milliseconds become whole seconds, truncated.
            Assert.Equal((15L, 30L, 0L), (viewModel.ActionTimeout, viewModel.TimeBank, viewModel.AdditionalTimeBank));
            Assert.Equal((1m, 2m, 40, 200), (viewModel.LowStake, viewModel.HighStake, viewModel.MinBuyIn, viewModel.MaxBuyIn));
            Assert.Equal("Standard rake", viewModel.RakeStructureViewModel.SelectedItem.Value);
            // No access rule: both selectors stay empty.
            Assert.Null(viewModel.TakeSeatViewModel.SelectedItem);
            // Chat access and creator type show as names looked up in the dictionaries handed in
            // with data.
            Assert.Equal(("Everyone", "Opened", "Player", "owner1"), (viewModel.ChatAccess, viewModel.Status, viewModel.CreatorType, viewModel.CreatorName));

            // A table the server does not know leaves the fields as they were.
            var unknown = new ClanTableSettingsViewModel(new BLBaseGUID("clan-table-none"), data, new ClanTableSettingsService(server));
            await unknown.Load();
            // Load finishes without an error for the unknown id; only the null name shows that
            // nothing was filled in.
            Assert.Null(unknown.TableName);
        }
    }
}
