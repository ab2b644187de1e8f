using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    public class ClansTests
    {
        [Fact]
        public async Task ClanTablesHistoryFiltersByClanAndCreatorServerWideAndByTheClansOfItsExplorer()
        {
            var server = await GlobalSession.Login();
            var explorer = await GlobalSession.Open(server, GlobalSession.Node(ServerExplorer.NAME, "Clans", "Tables history"));
            var filter = (ClanTablesHistoryReportServerFilter)explorer.CurrentFilter;
            filter.Clan = "Sharks";
            filter.Creator = "owner1";
            var transport = (TPokerTableFilter)filter.GetTransport();
            Assert.Equal("Sharks", transport.owner);
            Assert.Equal("owner1", transport.creator);
            Assert.Null(transport.ownerGuids);
            // The stand-in's poker tables have no clan, so none matches.
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);

            var clan = new ClanExplorer();
            clan.Load(new BLGUIDList(new[] { new BLBaseGUID("clan-1") }));
            await GlobalSession.Open(server, GlobalSession.Node(ClanExplorer.NAME, "Tables history"), clan);
            var clanFilter = (ClanTablesHistoryReportClanFilter)clan.CurrentFilter;
            Assert.Equal("clan-1", ((TPokerTableFilter)clanFilter.GetTransport()).ownerGuids.Single().value);
            Assert.DoesNotContain("Clan", clanFilter.GetOrderProperties());
            Assert.Empty(clan.Rows);
        }
    }
}
