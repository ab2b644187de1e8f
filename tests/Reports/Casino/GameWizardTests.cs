using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;
using Com.Torsatra.ServiceManager.TransportLayer;

using DevExpress.XtraEditors;

using Xunit;

using static Com.Torsatra.ServiceManager.Tests.Forms.Driver;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    /// <summary>
    /// A game's parameters wizard (game math, autocontrol, comfortable play, jackpot shares),
    /// from the "Edit game settings" row of the remote games list through the WinForms wizard to the
    /// server stand-in and back.
    /// </summary>
    public class GameWizardTests
    {
        static GameWizardTests()
        {
            // The casino nodes are registered once, by CasinoTests.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(CasinoTests).TypeHandle);
        }

        private static ActionState State(BLControllerBase explorer, BLBase row)
        {
            explorer.SetSelectedObjects(new[] { row });
            return ActionManager.Instance.GetAction(typeof(EditGameSettingsAction)).CheckActionState(new ActionArgs(explorer, false));
        }

        /// <summary>
        /// Opens the wizard of the row from its "Edit game settings" action.
        /// </summary>
        private static GameSettingsForm Edit(BLControllerBase explorer, BLBase row)
        {
            Assert.Equal(ActionState.Normal, State(explorer, row));
            ActionManager.Instance.GetAction(typeof(EditGameSettingsAction)).Call(new ActionArgs(explorer, false));
            return Opened<GameSettingsForm>();
        }

        [Fact]
        public void TheGamesWizardSavesItsPagesAndOpensAgainWithThem() => UiThread.Run(() =>
        {
            var server = Wait(ReportsSession.LoginToOwnServer());
            var explorer = Wait(ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, "Casino", "Remote games")));
            var rows = explorer.Rows.Cast<RemoteGameReport>().ToDictionary(row => row.GameName);
            // A game the server sent no wizard config for has no wizard.
            Assert.Equal(ActionState.Disabled, State(explorer, rows["Aggregated Roulette"]));

            // Cancel closes the wizard with nothing saved, even while a box holds text it refuses.
            var form = Edit(explorer, rows["Lucky Sevens"]);
            Field<ComboBox>(form.GameMathSettingsControl, "payoutPercentsCombo").SelectedItem = 92d;
            Click(Field<SimpleButton>(form, "nextButton"));
            Type(Field<TextBox>(form.AutocontrolControl, "bankAmountBox"), "7,5");
            Click(Field<SimpleButton>(form, "cancelButton"));
            Until(() => form.IsDisposed);

            form = Edit(explorer, rows["Lucky Sevens"]);
            var percents = Field<ComboBox>(form.GameMathSettingsControl, "payoutPercentsCombo");
            Assert.Equal(new[] { 92d, 95d, 97d }, percents.Items.Cast<double>());
            Assert.Equal(95d, (double)percents.SelectedItem);
            percents.SelectedItem = 97d;
            var next = Field<SimpleButton>(form, "nextButton");
            Click(next);
            var autocontrol = Field<CheckBox>(form.AutocontrolControl, "autoControlCheck");
            Assert.True(autocontrol.Checked);
            autocontrol.Checked = false;
            Field<CheckBox>(form.AutocontrolControl, "comfortablePlayCheck").Checked = false;
            Click(next);
            var total = Field<TextBox>(form.JackpotsSettingsControl, "totalJackpotsBox");
            Assert.Equal("40", total.Text);
            // A total above 100 % is refused and the click on Save is lost.
            var save = Field<SimpleButton>(form, "saveButton");
            Type(total, "120");
            Click(save);
            Assert.True(total.Focused);
            Type(total, "60");
            Click(save);
            Until(() => form.IsDisposed);

            var again = Edit(explorer, rows["Lucky Sevens"]);
            percents = Field<ComboBox>(again.GameMathSettingsControl, "payoutPercentsCombo");
            // The server keeps its own list of allowed percents, which the client does not send.
            Assert.Equal(new[] { 92d, 95d, 97d }, percents.Items.Cast<double>());
            Assert.Equal(97d, (double)percents.SelectedItem);
            // What the game supports, which the client does not send, is kept.
            Assert.True(Field<CheckBox>(again.GameMathSettingsControl, "usePayoutPercentCheck").Enabled);
            Assert.False(Field<CheckBox>(again.AutocontrolControl, "autoControlCheck").Checked);
            Assert.False(Field<CheckBox>(again.AutocontrolControl, "comfortablePlayCheck").Checked);
            Assert.Equal("60", Field<TextBox>(again.JackpotsSettingsControl, "totalJackpotsBox").Text);
            again.Dispose();

            // An unchanged save keeps the game's natural game.
            var tokens = Edit(explorer, rows["Token Slots"]);
            Click(Field<SimpleButton>(tokens, "saveButton"));
            Until(() => tokens.IsDisposed);
            tokens = Edit(explorer, rows["Token Slots"]);
            Assert.True(Field<CheckBox>(tokens.GameMathSettingsControl, "supportsNaturalGameCheck").Checked);
            tokens.Dispose();
        });

        [Fact]
        public async Task OnlyEditedJackpotsAreSentAndTheirCurrentAmountOnlyWhenItChanged()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var wizard = (await new EditGameSettingsActionLogic(server).Load("Lucky Sevens")).Value;
            var jackpot = wizard.Jackpots.Jackpots.Single();
            var sent = wizard.CreateTransport();
            Assert.Null(sent.jackpots.jackpots);
            Assert.Equal(40, sent.jackpots.jackpotsPercent);

            // Edited as the jackpot dialog fills it: the flags are reset and every field set again.
            jackpot.ResetChanged();
            jackpot.CurrentAmount = jackpot.CurrentAmount;
            jackpot.Simulated = true;
            var simulated = Assert.Single(wizard.CreateTransport().jackpots.jackpots);
            var sentSettings = (TCasinoJackpotSettings)simulated.settings.Single();
            Assert.True(sentSettings.simulated);
            // The percent goes back as the server's percentage it came as, not as a fraction.
            Assert.Equal(2.5, sentSettings.percent);
            // The server's own growth of the current amount is not overwritten.
            Assert.Null(simulated.currentAmount);
            jackpot.CurrentAmount = new Money(jackpot.CurrentAmount.Value + 1, jackpot.WalletId);
            Assert.NotNull(Assert.Single(wizard.CreateTransport().jackpots.jackpots).currentAmount);

            // A game without comfortable play or jackpots gets neither section.
            var tokens = (await new EditGameSettingsActionLogic(server).Load("Token Slots")).Value;
            Assert.Null(tokens.ComfortablePlay);
            Assert.Null(tokens.Jackpots);
        }

        [Theory]
        [InlineData("100", true)]
        [InlineData("99.5", true)]
        [InlineData("99,5", false)]
        [InlineData("100.00", true)]
        [InlineData("100.5", false)]
        [InlineData("101", false)]
        [InlineData("-1", false)]
        public void TheJackpotTotalAndPayoutPercentsAreAtMostAHundred(string text, bool valid)
        {
            Assert.Equal(valid, Matches(LocalValidityMasks.Percent, text));
        }

        [Fact]
        public void TheLossChainHasTwoDigitsAndTheBankAmountTwoDecimals()
        {
            Assert.True(Matches(LocalValidityMasks.Integer2, "12"));
            Assert.False(Matches(LocalValidityMasks.Integer2, "123"));
            Assert.True(Matches(LocalValidityMasks.Currency, "500.25"));
            Assert.False(Matches(LocalValidityMasks.Currency, "500.255"));
        }

        /// <summary>
        /// As the wizard's pages check their boxes' text.
        /// </summary>
        private static bool Matches(ValidityData mask, string text)
        {
            return Regex.IsMatch(text, ValidityData.AddBeginAndEndSymbols(mask.RegExpMask));
        }
    }
}
