/*
 * Checks that a remote casino activity can be added for a player in two ways: through the dialog
 * opened from the player summary report, and directly through the action logic. The UI test drives
 * the form's controls by field name. It checks that a missing activity is reported before anything
 * is sent, then inspects the single object the save changes. The second test calls the logic's
 * static Check and its Add method without any form.
 */
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.Tests.Reports.Poker;
using Com.Torsatra.ServiceManager.TransportLayer;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Forms.Driver;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    public class RemoteActivityTests
    {
        [Fact]
        public void ARemoteActivityTypedInTheDialogOfTheSummaryRowIsRecordedForItsPlayer() => UiThread.Run(() =>
        {
            // Wait blocks until the login task completes, as the body passed to UiThread.Run is
            // synchronous.
            var server = Wait(PokerSession.Login());
            var explorer = new PlayerExplorer();
            // The explorer holds exactly this one player, so the Assert.Single on its rows below
            // expects one row.
            explorer.Load(new BLGUIDList(new[] { new BLBaseGUID("player-poker-1") }));
            var node = ReportsSession.Node(PlayerExplorer.NAME, PokerRegistrator.PLAYER_SUMMARY);
            Wait(ReportsSession.Open(server, node, explorer));
            explorer.SetSelectedObjects(new[] { Assert.Single(explorer.Rows) });
            // Assert.Single checks that the summary node offers AddRemoteActivityAction exactly
            // once among its row actions, and returns that type for the action manager lookup; the
            // action works on the selection set just above.
            ActionManager.Instance.GetAction(Assert.Single(node.RowActionTypes, type => type == typeof(AddRemoteActivityAction))).Call(new ActionArgs(explorer, false));
            var form = Opened<AddRemoteActivityForm>();
            // With no choice made, the remote system box already shows Game aggregator, which is
            // saved as remote-system-aggregator.
            Assert.Equal("Game aggregator", Field<ComboBox>(form, "remoteSystemEdit").Text);
            var wallet = Field<ComboBox>(form, "walletEdit");
            wallet.SelectedIndex = wallet.FindStringExact("Euro");
            var amounts = new[] { "amountEdit", "betsEdit", "bonusBetsEdit", "winsEdit", "houseRevenueEdit" };
            // Each text goes to the box at the same index in amounts, and the money fields checked
            // after saving follow the same order.
            var typed = new[] { "100", "80", "5", "60", "25" };
            for (var i = 0; i < amounts.Length; i++)
            {
                Type(Field<NumericUpDown>(form, amounts[i]), typed[i]);
            }

            Type(Field<TextBox>(form, "commentEdit"), "Imported by hand");
            // Without an activity the dialog says so and sends nothing.
            var save = Field<Button>(form, "saveButton");
            // shown gathers the texts of the message boxes answered with OK, so the warning from
            // the first click can be read back.
            var shown = Dialogs.Answer("OK");
            Click(save);
            Until(() => shown.Count == 1);
            Assert.Contains("Enter the activity.", shown[0]);
            // The surrounding spaces are typed on purpose, since the recorded activity is expected
            // trimmed.
            Type(Field<TextBox>(form, "activityEdit"), " slots-session ");
            var saved = Save(server, form, save);

            // Exactly one changed object is expected: the new history entry of the selected
            // player.
            var kept = (TRemoteActivityHistory)Assert.Single(saved.ChangedObjects);
            Assert.Equal("player-poker-1", kept.player.guid.value);
            Assert.Equal("remote-system-aggregator", kept.system.guid.value);
            Assert.Equal("slots-session", kept.activity.value);
            var money = new[] { kept.amount, kept.bets, kept.bonusBets, kept.wins, kept.houseRevenue };
            // Each stored amount must parse in the invariant culture and print back as the text
            // typed, e.g. 80 for bets.
            Assert.Equal(typed, money.Select(amount => decimal.Parse(amount.value.value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture)));
            // The wallet picked as Euro is expected on every amount as well as on the entry
            // itself.
            Assert.All(money, amount => Assert.Equal("wallet-eur", amount.walletType.value));
            Assert.Equal("wallet-eur", kept.wallet.value);
            Assert.Equal("Imported by hand", kept.comment);
        });

        [Fact]
        public async Task AnActivityWithoutSystemIdOrWalletIsNotSentAndAnUnknownSystemIsRefused()
        {
            var server = await PokerSession.Login();
            var system = SessionDataCache.Instance[server].RemoteSystemsConfig.RemoteSystems.Single();
            var wallet = new BLBaseGUID("wallet-usd");
            // Check returns a message when the system or the wallet is missing and null when both
            // are given; the system used is the only entry in this session's remote system config.
            Assert.NotNull(AddRemoteActivityActionLogic.Check(null, "slots", wallet));
            Assert.NotNull(AddRemoteActivityActionLogic.Check(system, "slots", null));
            Assert.Null(AddRemoteActivityActionLogic.Check(system, "slots", wallet));

            var logic = new AddRemoteActivityActionLogic(PokerSession.Player(server, "player-poker-2", "tmgrinder", 5102), server);
            // This system is built locally with an id that is not in the config, so Add reports
            // the single logic error REMOTE_SYSTEM_NOT_FOUND.
            var unknown = new BLRemoteSystemInfo(new BLBaseGUID("remote-system-gone"), "Gone", "casino");
            var result = await logic.Add(unknown, "slots", wallet, 1m, 1m, 0m, 0m, 1m, null);
            Assert.Equal("REMOTE_SYSTEM_NOT_FOUND", Assert.Single(result.LogicErrors).Code);
        }
    }
}
