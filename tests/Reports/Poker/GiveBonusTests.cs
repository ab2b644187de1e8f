/*
 * Checks the poker give-bonus dialog on the UI thread, from the tournament players' row action
 * through the form's wallet, comment and amount fields to the bonuses the server keeps. It also
 * checks GiveBonusAction directly. Check refuses a missing wallet or a non-positive amount before
 * anything is sent. When Give is called directly, the server refuses an unknown player or a
 * negative amount with a single logic error.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Forms.Driver;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    public class GiveBonusTests
    {
        [Fact]
        public void TheSelectedTournamentPlayersGetTheBonusTypedInTheDialogOnceEach() => UiThread.Run(() =>
        {
            var server = Wait(PokerSession.Login());
            var node = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.TOURNAMENT_PLAYERS);
            var explorer = Wait(ReportsSession.Open(server, node));
            explorer.SetSelectedObjects(explorer.Rows);
            // The predicate form of Assert.Single fails unless the give-bonus action is registered
            // exactly once on the node.
            ActionManager.Instance.GetAction(Assert.Single(node.RowActionTypes, type => type == typeof(GiveBonusForTournamentPlayerAction))).Call(new ActionArgs(explorer, false));
            var form = Opened<GiveBonusForm>();
            // The rows' players, windfaller's three entries as one player.
            Assert.Equal("Give a bonus: windfaller, pokerfan, tmgrinder", form.Text);
            var wallet = Field<ComboBox>(form, "walletEdit");
            Assert.Contains("Tokens", wallet.Items.Cast<object>().Select(wallet.GetItemText));
            wallet.SelectedIndex = wallet.FindStringExact("US Dollar");
            Type(Field<TextBox>(form, "commentEdit"), "Final table");
            // A bonus of nothing is not given.
            var give = Field<Button>(form, "giveButton");
            // The dialog answer is set up before the click, so the message box text is captured
            // and the box is closed. Until then waits for the one message.
            var shown = Dialogs.Answer("OK");
            Click(give);
            Until(() => shown.Count == 1);
            Assert.Contains("The bonus amount must be above zero.", shown[0]);
            Type(Field<NumericUpDown>(form, "amountEdit"), "15");
            // Save clicks Give and returns the server's result once the amount is 15.
            var saved = Save(server, form, give);

            var kept = saved.ChangedObjects.Cast<TPlayerBonus>().ToList();
            // Three rows come back, one per distinct player, sorted by id so the order of saving
            // does not matter.
            Assert.Equal(new[] { "player-history-1", "player-poker-1", "player-poker-2" }, kept.Select(row => row.player.value).OrderBy(id => id));
            // Amounts travel as strings, so they are parsed with the invariant culture before
            // comparing with 15.
            Assert.All(kept, row => Assert.Equal(("wallet-usd", 15m, "Final table"), (row.amount.walletType.value, decimal.Parse(row.amount.value.value, CultureInfo.InvariantCulture), row.comment)));
            Assert.All(kept, row => Assert.NotNull(row.guid));
        });

        [Fact]
        public async Task ABonusWithoutWalletOrAmountIsNotSentAndAnUnknownPlayerIsRefused()
        {
            // Check returns an error for a null wallet or a zero amount, and null when both are
            // given, as with 0.01.
            Assert.NotNull(GiveBonusAction.Check(null, 5m));
            Assert.NotNull(GiveBonusAction.Check(new BLBaseGUID("wallet-usd"), 0m));
            Assert.Null(GiveBonusAction.Check(new BLBaseGUID("wallet-usd"), 0.01m));

            var server = await PokerSession.Login();
            // One known and one unknown player are sent together. The whole request fails with a
            // single PLAYER_NOT_FOUND and is not loaded.
            var unknown = new GiveBonusAction(new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101), PokerSession.Player(server, "player-nobody", "nobody", 1) }, server);
            var result = await unknown.Give(new BLBaseGUID("wallet-usd"), 5m, null);
            Assert.False(result.IsLoaded);
            Assert.Equal("PLAYER_NOT_FOUND", Assert.Single(result.LogicErrors).Code);
            // Give does not call Check here, so a negative amount reaches the server, which
            // refuses it as WRONG_AMOUNT_OR_PLAYERS.
            result = await new GiveBonusAction(new[] { PokerSession.Player(server, "player-poker-1", "pokerfan", 5101) }, server).Give(new BLBaseGUID("wallet-usd"), -5m, null);
            Assert.Equal("WRONG_AMOUNT_OR_PLAYERS", Assert.Single(result.LogicErrors).Code);
        }
    }
}
