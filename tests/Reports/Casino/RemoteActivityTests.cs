using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Reports.Poker;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    public class RemoteActivityTests
    {
        [Fact]
        public async Task G5_ARemoteActivityIsRecordedForThePlayerOfTheSummaryRow()
        {
            var server = await PokerSession.Login();
            var explorer = new PlayerExplorer();
            explorer.Load(new BLGUIDList(new[] { new BLBaseGUID("player-poker-1") }));
            var node = ReportsSession.Node(PlayerExplorer.NAME, PokerRegistrator.PLAYER_SUMMARY);
            await ReportsSession.Open(server, node, explorer);
            var summary = (BLPlayerSummaryInfo)Assert.Single(explorer.Rows);
            var action = ActionManager.Instance.GetAction(Assert.Single(node.RowActionTypes, type => type == typeof(AddRemoteActivityAction)));
            explorer.SetSelectedObjects(new BLBase[] { summary });
            Assert.Equal(ActionState.Normal, action.CheckActionState(new ActionArgs(explorer, false)));

            // What the action hands the dialog, and what the dialog sends.
            var logic = new AddRemoteActivityActionLogic(summary.Player, summary.Server);
            var system = Assert.Single(logic.RemoteSystems);
            Assert.Equal("Game aggregator", system.RemoteSystemName);
            var result = await logic.Add(system, " slots-session ", new BLBaseGUID("wallet-eur"), 100m, 80m, 5m, 60m, 25m, "Imported by hand");
            Assert.True(result.IsLoaded);
            var kept = (TRemoteActivityHistory)Assert.Single(result.ChangedObjects);
            Assert.Equal("player-poker-1", kept.player.guid.value);
            Assert.Equal("remote-system-aggregator", kept.system.guid.value);
            Assert.Equal("slots-session", kept.activity.value);
            Assert.Equal(new[] { "100", "80", "5", "60", "25" },
                new[] { kept.amount, kept.bets, kept.bonusBets, kept.wins, kept.houseRevenue }.Select(money => decimal.Parse(money.value.value, System.Globalization.CultureInfo.InvariantCulture).ToString(System.Globalization.CultureInfo.InvariantCulture)));
            Assert.All(new[] { kept.amount, kept.bets, kept.bonusBets, kept.wins, kept.houseRevenue }, money => Assert.Equal("wallet-eur", money.walletType.value));
            Assert.Equal("wallet-eur", kept.wallet.value);
            Assert.Equal("Imported by hand", kept.comment);
        }

        [Fact]
        public async Task AnActivityWithoutSystemIdOrWalletIsNotSentAndAnUnknownSystemIsRefused()
        {
            var server = await PokerSession.Login();
            var system = SessionDataCache.Instance[server].RemoteSystemsConfig.RemoteSystems.Single();
            var wallet = new BLBaseGUID("wallet-usd");
            Assert.NotNull(AddRemoteActivityActionLogic.Check(null, "slots", wallet));
            Assert.NotNull(AddRemoteActivityActionLogic.Check(system, "  ", wallet));
            Assert.NotNull(AddRemoteActivityActionLogic.Check(system, "slots", null));
            Assert.Null(AddRemoteActivityActionLogic.Check(system, "slots", wallet));

            var logic = new AddRemoteActivityActionLogic(PokerSession.Player(server, "player-poker-2", "tmgrinder", 5102), server);
            var unknown = new BLRemoteSystemInfo(new BLBaseGUID("remote-system-gone"), "Gone", "casino");
            var result = await logic.Add(unknown, "slots", wallet, 1m, 1m, 0m, 0m, 1m, null);
            Assert.Equal("REMOTE_SYSTEM_NOT_FOUND", Assert.Single(result.LogicErrors).Code);
        }
    }
}
