using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games;
using Com.Torsatra.ServiceManager.ReportsBase;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Casino
{
    /// <summary>
    /// G23: a game's parameters wizard (game math, autocontrol, comfortable play, jackpot shares),
    /// from the "Edit game settings" row of the remote games list to the server stand-in and back.
    /// The WinForms wizard itself does not run under Mono, so the tests stop at its action logic.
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

        [Fact]
        public async Task G23_EditGameSettingsLoadsTheGamesWizardAndKeepsWhatIsSaved()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var explorer = await ReportsSession.Open(server, ReportsSession.Node(ServerExplorer.NAME, "Casino", "Remote games"));
            var rows = explorer.Rows.Cast<RemoteGameReport>().ToDictionary(row => row.GameName);
            Assert.Equal(ActionState.Normal, State(explorer, rows["Lucky Sevens"]));
            // A game the server sent no wizard config for has no wizard.
            Assert.Equal(ActionState.Disabled, State(explorer, rows["Aggregated Roulette"]));

            var logic = new EditGameSettingsActionLogic(server);
            var wizard = (await logic.Load("Lucky Sevens")).Value;
            var gameMath = Assert.IsType<BLCasinoGameMath>(wizard.GameMath);
            Assert.Equal(new[] { 92d, 95d, 97d }, gameMath.AllowedPayoutPercents);
            Assert.Equal(500m, wizard.Autocontrol.BankAvailableAmount.Value);
            Assert.True(wizard.ComfortablePlay.SupportsComfortablePlay);
            var jackpot = Assert.Single(wizard.Jackpots.Jackpots);
            Assert.Equal(0.025, jackpot.Percent, 6);
            Assert.Equal(40, wizard.Jackpots.JackpotsPercent);

            // Edited as the wizard's Save fills it: a new game math, the pages' values, the total share.
            wizard.GameMath = new BLCasinoGameMath { PayoutPercent = 97, UsePayoutPercent = true, SupportsPayoutPercent = true };
            wizard.Autocontrol.Controlled = false;
            wizard.ComfortablePlay.MaxLossChain = 0;
            jackpot.CurrentAmount = new Money(120m, jackpot.WalletId);
            wizard.Jackpots.JackpotsPercent = 60;
            Assert.True(await logic.Save("Lucky Sevens", wizard));

            var saved = (await logic.Load("Lucky Sevens")).Value;
            Assert.Equal(97, saved.GameMath.PayoutPercent);
            // The server keeps its own list of allowed percents, which the client does not send.
            Assert.Equal(new[] { 92d, 95d, 97d }, ((BLCasinoGameMath)saved.GameMath).AllowedPayoutPercents);
            Assert.False(saved.Autocontrol.Controlled);
            Assert.Equal(0, saved.ComfortablePlay.MaxLossChain);
            Assert.Equal(60, saved.Jackpots.JackpotsPercent);
            Assert.Equal(120m, Assert.Single(saved.Jackpots.Jackpots).CurrentAmount.Value);

            Assert.False((await logic.Load("Aggregated Roulette")).IsLoaded);
        }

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
        [InlineData("99,5", true)]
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
            Assert.True(Matches(LocalValidityMasks.Currency, "500,25"));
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
