using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    public class GiveBonusTests
    {
        [Fact]
        public async Task T22_TheSelectedTournamentPlayersGetTheBonusOnceEach()
        {
            var server = await PokerSession.Login();
            var node = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TOURNAMENT_PLAYERS);
            var explorer = await ReportsSession.Open(server, node);
            var action = ActionManager.Instance.GetAction(Assert.Single(node.RowActionTypes, type => type == typeof(GiveBonusForTournamentPlayerAction)));
            explorer.SetSelectedObjects(explorer.Rows);
            Assert.Equal(ActionState.Normal, action.CheckActionState(new ActionArgs(explorer, false)));

            // What the action hands the dialog: the rows' players, windfaller's three entries as one player.
            var bonus = new GiveBonusAction(explorer.Rows.Cast<BLBaseTournamentPlayers>().Select(row => row.Player), server);
            Assert.Equal(new[] { "pokerfan", "tmgrinder", "windfaller" }, bonus.Players.Select(player => player.Account).OrderBy(name => name));
            Assert.Contains(new BLBaseGUID("wallet-tokens"), bonus.Wallets.Keys);

            var result = await bonus.Give(new BLBaseGUID("wallet-usd"), 15m, "Final table");
            Assert.True(result.IsLoaded);
            var kept = result.ChangedObjects.Cast<TPlayerBonus>().ToList();
            Assert.Equal(new[] { "player-history-1", "player-poker-1", "player-poker-2" }, kept.Select(row => row.player.value).OrderBy(id => id));
            Assert.All(kept, row => Assert.Equal("wallet-usd", row.amount.walletType.value));
            Assert.All(kept, row => Assert.Equal("Final table", row.comment));
            Assert.All(kept, row => Assert.NotNull(row.guid));
        }

        [Fact]
        public async Task ABonusWithoutWalletOrAmountIsNotSentAndAnUnknownPlayerIsRefused()
        {
            Assert.NotNull(GiveBonusAction.Check(null, 5m));
            Assert.NotNull(GiveBonusAction.Check(new BLBaseGUID("wallet-usd"), 0m));
            Assert.Null(GiveBonusAction.Check(new BLBaseGUID("wallet-usd"), 0.01m));

            var server = await PokerSession.Login();
            var unknown = new GiveBonusAction(new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101), PokerSession.Player(server, "player-nobody", "nobody", 1) }, server);
            var result = await unknown.Give(new BLBaseGUID("wallet-usd"), 5m, null);
            Assert.False(result.IsLoaded);
            Assert.Equal("PLAYER_NOT_FOUND", Assert.Single(result.LogicErrors).Code);
            result = await new GiveBonusAction(new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101) }, server).Give(new BLBaseGUID("wallet-usd"), -5m, null);
            Assert.Equal("WRONG_AMOUNT_OR_PLAYERS", Assert.Single(result.LogicErrors).Code);
        }
    }
}
