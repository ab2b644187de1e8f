/*
 * Drives the contest setting editor through ContestSettingActionLogic without opening its window,
 * then checks what the server stores for each contest type. TestContestSettingActionLogic keeps
 * the view model handed to Show, records closing, reads the private bean by reflection, and saves
 * by running SaveCommand and waiting on the Saved event. Tests that open Windows Forms dialogs or
 * message boxes run inside UiThread.Run and answer them through Dialogs, waiting with Answered
 * until they close. Every created setting gets a fresh GUID in its name so
 * ContestsSession.FindByName finds just that row.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SessionBased.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule.Periods;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Tests.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// The contest setting editor's logic with its view model kept instead of its window shown.
    /// </summary>
    internal class TestContestSettingActionLogic : ContestSettingActionLogic
    {
        /// <summary>
        /// The shared ReportLinksManager instance is passed, so links the editor opens, such as the
        /// contests list, go to the app-wide FormManager.
        /// </summary>
        public TestContestSettingActionLogic(IServer server) : base(server, ReportLinksManager.Instance)
        {
        }

        /// <summary>
        /// Null until Create, Edit or Clone reaches Show; every test reads the editor through it.
        /// </summary>
        public ContestSettingsViewModel ViewModel { get; private set; }

        /// <summary>
        /// Whether the editor asked its window to close.
        /// </summary>
        public bool Closed { get; private set; }

        /// <summary>
        /// The bean the editor was opened with, which its jackpot settings dialog takes too.
        /// </summary>
        public ContestSettingBean Bean => (ContestSettingBean)typeof(ContestSettingActionLogic).GetField("bean", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(this);

        /// <summary>
        /// Instead of a window, the view model is kept; CloseInvoked is hooked so a test can tell
        /// that the editor gave up, as it does when a setting cannot be loaded.
        /// </summary>
        protected override void Show(ContestSettingsViewModel viewModel)
        {
            ViewModel = viewModel;
            viewModel.CloseInvoked += () => Closed = true;
        }

        /// <summary>
        /// Waits, leaving the UI thread free to show the dialogs and Dialogs to answer them, until
        /// count of them are answered and closed, or five seconds pass.
        /// </summary>
        public static async Task Answered(List<string> shown, int count)
        {
            // The loop ends when enough dialogs were recorded and no modal form is still visible,
            // or after 5000 ms; it never fails on its own, so callers assert on the recorded texts
            // afterwards.
            var watch = Stopwatch.StartNew();
            while ((shown.Count < count || Application.OpenForms.Cast<Form>().Any(form => form.Modal && form.Visible)) && watch.ElapsedMilliseconds < 5000)
            {
                await Task.Delay(10);
            }
        }

        /// <summary>
        /// Saves as the Save button does and waits for the server's answer.
        /// </summary>
        public async Task<bool> Save()
        {
            // Subscribing before Execute catches a Saved that fires at once; the 5 s race turns an
            // editor that never saves, often refused input, into a clear failure instead of a
            // hang.
            var saved = new TaskCompletionSource<bool>();
            ViewModel.Saved += ok => saved.TrySetResult(ok);
            ViewModel.SaveCommand.Execute(null);
            var done = await Task.WhenAny(saved.Task, Task.Delay(5000));
            Assert.True(done == saved.Task, "The editor did not save (invalid input?)");
            // Result does not block here because the assertion above proved the task finished.
            return saved.Task.Result;
        }
    }

    /// <summary>
    /// Creating, editing and cloning a contest setting through the editor's logic, its view
    /// model and the server stand-in; the editor's tabs, forms and notices.
    /// </summary>
    public class ContestSettingEditorTests
    {
        /// <summary>
        /// Static, so the offset is fixed before any test in the class builds a schedule; without
        /// it, schedule dates would shift with the machine's time zone.
        /// </summary>
        static ContestSettingEditorTests()
        {
            // The schedule starts in the time zone of the client's offset, which the stand-in offers as UTC.
            TimeZoneManager.Instance.Offset = TimeSpan.Zero;
        }

        /// <summary>
        /// Fails the test on a load error rather than handing back an empty value.
        /// </summary>
        private static async Task<ContestSetting> Stored(IServer server, BLBaseGUID id)
        {
            var result = await new ContestSettingRepository(server).GetContestSetting(id);
            Assert.True(result.IsLoaded);
            return result.Value;
        }

        [Fact]
        public async Task CreatedCashDropSettingIsSavedWithItsContentParametersAndSchedule()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);

            // Create loads the editor's lists before Show, so IsLoading is already false when the
            // view model is read.
            await logic.Create();

            var viewModel = logic.ViewModel;
            Assert.False(viewModel.IsLoading);
            Assert.True(viewModel.IsCreateMode);
            Assert.Equal("Create contest setting", viewModel.Caption);
            var name = "Summer drop " + Guid.NewGuid().ToString("N");
            viewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            // Picking a contest type replaces ParametersViewModel with that type's own view model.
            viewModel.ContestTypeViewModel.SelectedKey = ContestType.CashDrop;
            var cashDrop = Assert.IsType<CashDropViewModel>(viewModel.ParametersViewModel);
            Assert.False(cashDrop.RegistrationRequiredEnabled);
            cashDrop.Pot = 2m;
            cashDrop.Fee = 0.4m;
            cashDrop.MaxFee = 1m;
            cashDrop.PayoutDateType = CashDropPayoutDateType.NextDay;
            cashDrop.NextDayTime = new TimeSpan(12, 0, 0);
            // EnableNow is what makes the stored status "Enabled"; a setting saved without it is
            // "Disabled", as the edit test shows.
            viewModel.EnableNow = true;

            Assert.True(await logic.Save());

            var row = await ContestsSession.FindByName(server, name);
            Assert.Equal(("Cash Drop", "Enabled", ContestSchedulePeriod.OnlyOnce), (row.ContestType.Value, row.Status, row.SchedulePeriod));
            var stored = await Stored(server, row.Guid);
            var parameters = Assert.IsType<CashDropContestSettingParameters>(stored.ContestSettingParameters);
            // The editor's Pot, Fee and MaxFee land in JackpotPartOfPot, JackpotFee and
            // JackpotMaxFee respectively.
            Assert.Equal((0.4m, 1m, 2m, CashDropPayoutDateType.NextDay, new TimeSpan(12, 0, 0)),
                         (parameters.JackpotFee, parameters.JackpotMaxFee, parameters.JackpotPartOfPot, parameters.PayoutDateType, parameters.PayoutDayTime));
            Assert.Equal("en", stored.Content.Single().LanguageCode.Code);
            // Nothing set the priority, so 100 is the default the editor saves.
            Assert.Equal(100, stored.Priority);
        }

        [Fact]
        public async Task EditingKeepsTheIdAndChangesTheStoredSetting()
        {
            var server = await ContestsSession.Login();
            var create = new TestContestSettingActionLogic(server);
            await create.Create();
            var name = "Edited drop " + Guid.NewGuid().ToString("N");
            create.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            Assert.True(await create.Save());
            // A new setting starts as Cash Drop; if it did not, id stays null and the next
            // assertion fails.
            var id = create.ViewModel.ParametersViewModel is CashDropViewModel ? (await ContestsSession.FindByName(server, name)).Guid : null;
            Assert.NotNull(id);

            var edit = new TestContestSettingActionLogic(server);
            await edit.Edit(id, ContestType.CashDrop, ContestSchedulePeriod.OnlyOnce);
            var viewModel = edit.ViewModel;
            Assert.True(viewModel.IsEditMode);
            Assert.Equal(id.Value, viewModel.SettingId);
            Assert.Equal("Disabled", viewModel.SettingStatus);
            Assert.Equal(name, viewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name);
            var cashDrop = (CashDropViewModel)viewModel.ParametersViewModel;
            // The fee reloads as 0.01, the default it was created with, proving Edit read the
            // stored parameters.
            Assert.Equal(0.01m, cashDrop.Fee);
            cashDrop.Pot = 3m;
            cashDrop.Fee = 1.5m;
            cashDrop.MaxFee = 2m;
            viewModel.RestrictionsViewModel.Priority = 7;

            Assert.True(await edit.Save());

            var stored = await Stored(server, id);
            // Both the new fee and the priority from the restrictions tab must reach the stored
            // setting under the same id.
            Assert.Equal((1.5m, 7), (((CashDropContestSettingParameters)stored.ContestSettingParameters).JackpotFee, stored.Priority));
            Assert.Equal(name, (await ContestsSession.FindByName(server, name)).Name);
        }

        [Fact]
        public async Task AOneOffContestBeingPaidOpensWithItsParametersAndFinalPrizesLocked()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);

            // This stored setting is enabled and already paying out, so the editor opens its
            // parameters, restrictions, final prizes and access rules as read-only.
            await logic.Edit(ContestsSession.Guid("contest-setting-autumn-drop"), ContestType.CashDrop, ContestSchedulePeriod.OnlyOnce);

            var viewModel = logic.ViewModel;
            Assert.True(viewModel.EnableNow);
            Assert.True(viewModel.ParametersViewModel.IsReadOnly);
            Assert.True(viewModel.RestrictionsViewModel.IsReadOnly);
            Assert.True(viewModel.FinalPrizesViewModel.IsReadOnly);
            Assert.True(((CashDropViewModel)viewModel.ParametersViewModel).AccessRulesViewModel.IsReadOnly);
            Assert.Equal(20, ((CashDropViewModel)viewModel.ParametersViewModel).NumberOfHands);
        }

        [Fact]
        public async Task CloneIsSavedAsANewSettingAndLeavesTheOriginal()
        {
            var server = await ContestsSession.Login();
            var original = ContestsSession.Guid("contest-setting-spring-lottery");
            var logic = new TestContestSettingActionLogic(server);

            // Clone loads the original's values but no id, so saving creates a new setting.
            await logic.Clone(original);

            var viewModel = logic.ViewModel;
            Assert.True(viewModel.IsCloneMode);
            Assert.Null(viewModel.SettingId);
            Assert.Equal("Clone contest setting", viewModel.Caption);
            var cashDrop = (CashDropViewModel)viewModel.ParametersViewModel;
            cashDrop.NumberOfHands = 45;

            Assert.True(await logic.Save());

            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, ContestsSession.Node("Contest settings"));
            // Clones from other runs may share the name, so the test accepts any copy whose hand
            // count is 45 and then checks the original still has 20.
            var copies = explorer.Rows.Cast<ContestSettingsReport>().Where(row => row.Name == "Spring cash drop" && row.Guid.Value != original.Value).ToList();
            Assert.NotEmpty(copies);
            var hands = await Task.WhenAll(copies.Select(async copy => ((CashDropContestSettingParameters)(await Stored(server, copy.Guid)).ContestSettingParameters).NumberOfHands));
            Assert.Contains(45, hands);
            Assert.Equal(20, ((CashDropContestSettingParameters)(await Stored(server, original)).ContestSettingParameters).NumberOfHands);
        }

        [Fact]
        public void ASaveTheServerRefusesShowsItsErrorsAndMayBeMadeAgain()
        {
            // Message boxes and forms need a UI thread with a message loop, which UiThread.Run
            // supplies.
            UiThread.Run(async () =>
            {
                var server = await ContestsSession.Login();
                var logic = new TestContestSettingActionLogic(server);
                await logic.Create();
                var name = "Refused TLT " + Guid.NewGuid().ToString("N");
                logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
                logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Tlt;
                // A leaderboard whose points table has no row has its parameters missing.
                var tlt = Assert.IsType<TournamentsLbpTableViewModel>(logic.ViewModel.ParametersViewModel);

                // Answer records each dialog's text and presses the named button; it is set up
                // before the save so the refusal's message box is caught.
                var shown = Dialogs.Answer("OK");
                Assert.False(await logic.Save());
                await TestContestSettingActionLogic.Answered(shown, 1);

                Assert.Contains("PARAMETERS_MISSING", Assert.Single(shown));
                // A refused save leaves SaveCommand usable, so the same editor can save again once
                // the points table gets a row.
                Assert.True(logic.ViewModel.SaveCommand.CanExecute(null));
                tlt.SimpleExpressionTableViewModel.Rows.Add(new LbpTableRowViewModel { Places = 1, Points = 10 });
                Assert.True(await logic.Save());
                var stored = await Stored(server, (await ContestsSession.FindByName(server, name)).Guid);
                Assert.Equal(10m, ((TournamentLbpTableContestSettingParameters)stored.ContestSettingParameters).Tables.Single().Rows.Single().Points);

                // A setting the server does not give closes its editor with a word why.
                var missing = new TestContestSettingActionLogic(server);
                shown = Dialogs.Answer("OK");
                // An id the server does not know makes Edit show a message and close the editor
                // instead of leaving an empty form.
                await missing.Edit(ContestsSession.Guid("no-such-setting"), ContestType.CashDrop, ContestSchedulePeriod.OnlyOnce);
                Assert.Contains("The contest setting could not be loaded.", Assert.Single(shown));
                Assert.True(missing.Closed);
            });
        }

        [Fact]
        public async Task AutomaticFinalPrizePaymentIsSavedWithItsPaytableAndPayoutLimit()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            var name = "Paid drop " + Guid.NewGuid().ToString("N");
            logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            var prizes = logic.ViewModel.FinalPrizesViewModel;
            Assert.True(prizes.IsVisible);

            // Choosing a paytable is what turns automatic prize payment on.
            prizes.PaytableTemplateViewModel.SelectedKey = ContestsSession.Guid("paytable-top-10");
            Assert.True(prizes.AutomaticPrizePaymentEnabled);
            prizes.PayoutLimitEnabled = true;
            // An enabled payout limit without an amount is an error while automatic payment is on.
            Assert.True(prizes.HasErrors);
            // Without automatic payment the limit is not stored, so its empty amount is no error.
            prizes.AutomaticPrizePaymentEnabled = false;
            Assert.False(prizes.HasErrors);
            prizes.AutomaticPrizePaymentEnabled = true;
            prizes.PayoutLimit = 250m;
            prizes.PayoutCurrencyCode = ContestsSession.Guid("wallet-eur");
            Assert.True(await logic.Save());

            var edit = new TestContestSettingActionLogic(server);
            await edit.Edit((await ContestsSession.FindByName(server, name)).Guid, ContestType.CashDrop, ContestSchedulePeriod.OnlyOnce);
            var reopened = edit.ViewModel.FinalPrizesViewModel;
            // Reopening checks that the paytable, both switches, the limit and its currency all
            // come back from storage.
            Assert.Equal(("paytable-top-10", true, true, 250m, "wallet-eur"),
                         (reopened.PaytableTemplateViewModel.SelectedKey.Value, reopened.AutomaticPrizePaymentEnabled, reopened.PayoutLimitEnabled, reopened.PayoutLimit, reopened.PayoutCurrencyCode.Value));
        }

        [Fact]
        public async Task AJackpotCashDropV2IsSavedThroughTheEditor()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            var name = "Jackpot drop " + Guid.NewGuid().ToString("N");
            logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.CashDropV2;
            var cashDrop = Assert.IsType<CashDropV2ViewModel>(logic.ViewModel.ParametersViewModel);
            // A Cash Drop V2 starts with a jackpot prize and one drop.
            Assert.Equal((CashDropPrizeType.Jackpot, 1), (cashDrop.SelectedPrizeType, cashDrop.PrizeDropsNumber));
            // A prize pool needs its amount; only the chosen kind of prize is checked.
            cashDrop.SelectedPrizeType = CashDropPrizeType.PrizePool;
            // Validation checks only the chosen prize type: a prize pool without an amount fails,
            // and switching back to jackpot clears that failure.
            Assert.False(logic.ViewModel.Validate());
            cashDrop.SelectedPrizeType = CashDropPrizeType.Jackpot;
            cashDrop.PrizeDropsNumber = 4;

            Assert.True(await logic.Save());

            var parameters = (CashDropV2ContestSettingParameters)(await Stored(server, (await ContestsSession.FindByName(server, name)).Guid)).ContestSettingParameters;
            var jackpot = Assert.IsType<CashDropJackpotPrize>(parameters.PrizeSettings);
            // The jackpot's fee, part of pot and wallet were left at their defaults, and only the
            // drop count was changed to 4.
            Assert.Equal((CashDropPrizeType.Jackpot, 0.01m, 0.02m, "wallet-usd", 4), (jackpot.PrizeType, jackpot.Fee, jackpot.PartOfPot, jackpot.WalletId.Value, parameters.PrizeDropsNumber));

            // Loading a jackpot that differs by stakes hands the view its new multipliers.
            cashDrop.PrizeViewModel.IsDifferByStakes = true;
            // Save on the parameters view model builds the parameters object, and SetParameters
            // loads it back, here with stakes-based multipliers.
            var byStakes = cashDrop.Save();
            var changed = new List<string>();
            cashDrop.PrizeViewModel.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
            cashDrop.SetParameters(byStakes);
            Assert.Contains(nameof(CashDropJackpotViewModel.MultipliersByStakesViewModel), changed);
        }

        [Fact]
        public void ALotteryIsSavedWithItsTicketsDrawDayAndThePointsTableOverTheCombinations()
        {
            UiThread.Run(async () =>
            {
                var server = await ContestsSession.Login();
                var logic = new TestContestSettingActionLogic(server);
                await logic.Create();
                var name = "Lottery " + Guid.NewGuid().ToString("N");
                logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
                logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Lottery;
                var lottery = Assert.IsType<LotteryViewModel>(logic.ViewModel.ParametersViewModel);
                // A new lottery starts with minimum rake 0.01, trusted players only, and ticket
                // prefix "AA".
                Assert.Equal((0.01m, true, "AA"), (lottery.MinRake, lottery.ShouldBeTrusted, lottery.TicketNumberPrefix));

                lottery.TicketNumberPrefix = "A";
                lottery.MinRake = 0m;
                // A one-letter prefix or a zero minimum rake is an error; "LT" with 0.5 is
                // accepted.
                Assert.True(lottery.HasErrors);
                lottery.TicketNumberPrefix = "LT";
                lottery.MinRake = 0.5m;
                lottery.NearestWeekDay = lottery.WeekDays.Last().Key;
                // The points table form lists every combination at zero points; OK hands the typed points back.
                lottery.CombinationAndRewardsEditCommand.Execute(null);
                using (var form = Application.OpenForms.OfType<LotteryPointsStructureForm>().Single())
                {
                    // DoEvents lets the form finish loading its grid before the cells are read.
                    Application.DoEvents();
                    var grid = Dialogs.Controls(form).OfType<DataGridView>().Single();
                    Assert.Equal(("One pair", 0), (grid.Rows[0].Cells["Combination"].Value, grid.Rows[0].Cells["Points"].Value));
                    grid.Rows[0].Cells["Points"].Value = 5;
                    // The numeric box is the minimum number of hole cards, stored as
                    // MinHoleCardsUsed 1.
                    Dialogs.Controls(form).OfType<NumericUpDown>().Single().Value = 1;
                    Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                }

                Assert.True(await logic.Save());

                var stored = Assert.IsType<LotteryContestSettingParameters>((await Stored(server, (await ContestsSession.FindByName(server, name)).Guid)).ContestSettingParameters);
                Assert.Equal(("LT", 0.5m, lottery.WeekDays.Last().Key), (stored.TicketNumberPrefix, stored.MinRake, stored.DayOfTheWeekToDraw));
                // Each row of the points table is linked to the next.
                Assert.Equal("combination-pair", stored.PointsTable[0].CombinationId.Value);
                // Example: nine combination rows are stored, row i points to row i + 1, and the
                // last row's NextRowIndex is null.
                Assert.Equal(new int?[] { 1, 2, 3, 4, 5, 6, 7, 8, null }, stored.PointsTable.Select(row => row.NextRowIndex));
                Assert.Equal(new[] { 5, 0, 0, 0, 0, 0, 0, 0, 0 }, stored.PointsTable.Select(row => row.Points));
                Assert.Equal(1, stored.MinHoleCardsUsed);
                // Every points multiplier the lottery stored is 1, the only distinct value.
                Assert.Equal(new[] { 1m }, stored.PointsMultipliers.SelectMany(m => m.Values.Select(v => v.Value)).Distinct());
            });
        }

        [Fact]
        public void AHighCombinationLeaderboardIsSavedWithTheRewardsTableOfItsGameType()
        {
            UiThread.Run(async () =>
            {
                var server = await ContestsSession.Login();
                var logic = new TestContestSettingActionLogic(server);
                await logic.Create();
                var name = "HCL " + Guid.NewGuid().ToString("N");
                logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
                logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Hcl;
                var hcl = Assert.IsType<HighCombinationViewModel>(logic.ViewModel.ParametersViewModel);
                // Only two game types are offered, and the first is selected.
                Assert.Equal(new[] { "Texas Hold'em", "Omaha" }, hcl.GameTypes.Select(type => type.Value));
                Assert.Equal("game-names-texas-holdem", hcl.SelectedGameType.Value);
                // Applying the game type is what shows the must-include cards option.
                hcl.ChangeGameTypeCommand.Execute(null);
                Assert.True(hcl.MustIncludeCardsVisible);
                // With rewards not varying by table stakes, no points multipliers are stored.
                hcl.DifferRewardByTableStakes = false;
                // The rewards form shows the default rewards; OK hands the typed ones back.
                hcl.OpenRewardsCommand.Execute(null);
                using (var form = Application.OpenForms.OfType<CombinationsAndRewardsForm>().Single())
                {
                    Application.DoEvents();
                    var grid = Dialogs.Controls(form).OfType<DataGridView>().Single();
                    // Row 2 is the best combination: it wins 3 points and its loss cell is
                    // read-only.
                    Assert.Equal(("Royal flush", 3, true), (grid.Rows[2].Cells["Combination"].Value, grid.Rows[2].Cells["Win"].Value, grid.Rows[2].Cells["Loss"].ReadOnly));
                    // Only the first row's win points are changed, from its default of 1 to 10.
                    grid.Rows[0].Cells["Win"].Value = 10;
                    Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "OK").PerformClick();
                }

                Assert.True(await logic.Save());

                var stored = Assert.IsType<HighHandAccumulateLbpContestSettingParameters>((await Stored(server, (await ContestsSession.FindByName(server, name)).Guid)).ContestSettingParameters);
                Assert.Equal("game-names-texas-holdem", stored.GameType.Value);
                // Default rewards score by position; the best combination cannot lose outside Teen Patti.
                Assert.Equal(new[] { "combination-four-of-a-kind", "combination-straight-flush", "combination-royal-flush" }, stored.CombinationsAndRewards.Select(row => row.CombinationId.Value));
                // Example: positions 1 to 3 give defaults 1, 2, 3 for both win and loss; the best
                // combination has no loss value, and row 0's win became 10.
                Assert.Equal(new int?[] { 1, 2, null }, stored.CombinationsAndRewards.Select(row => row.PointsForLoss));
                Assert.Equal(new int?[] { 10, 2, 3 }, stored.CombinationsAndRewards.Select(row => row.PointsForWin));
                Assert.Empty(stored.PointsMultipliers);
            });
        }

        [Fact]
        public async Task JackpotSettingsDialogTakesANewSettingsCurrencyAndKeepsTheFeeWithinThePartOfPotAndTheMaximum()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            // The bean of a setting not yet saved lets the jackpot's wallet be changed, and the
            // money format follows the chosen wallet.
            var viewModel = new EditJackpotSettingsViewModel(logic.Bean) { WalletId = ContestsSession.Guid("wallet-eur"), PartOfPot = 1m, Fee = 0.5m, MaxFee = 2m };

            Assert.True(viewModel.WalletEditable);
            Assert.Equal("EUR", viewModel.MoneyFormat.Symbol);
            Assert.False(viewModel.HasErrors);

            // A fee of 3 exceeds both the part of pot (1) and the max fee (2), so each of those
            // rules reports on its own property.
            viewModel.Fee = 3m;
            Assert.Contains(Errors(viewModel, nameof(EditJackpotSettingsViewModel.Fee)), error => error.Error == ServiceManager.Reports.Properties.Resources.CASH_DROP_VALIDATION_FEE_LESS_POT);
            Assert.Contains(Errors(viewModel, nameof(EditJackpotSettingsViewModel.MaxFee)), error => error.Error == ServiceManager.Reports.Properties.Resources.CASH_DROP_VALIDATION_MAX_FEE_GREATER_FEE);
            // A part of pot of zero counts as empty.
            viewModel.PartOfPot = 0m;
            Assert.Contains(Errors(viewModel, nameof(EditJackpotSettingsViewModel.PartOfPot)), error => error.Error == ServiceManager.Reports.Properties.Resources.VALUE_CANT_BE_EMPTY);

            // A stored setting's jackpot keeps its currency.
            var edit = new TestContestSettingActionLogic(server);
            await edit.Edit(ContestsSession.Guid("contest-setting-weekly-drop"), ContestType.CashDropV2, ContestSchedulePeriod.Weekly);
            // A stored setting's bean locks the jackpot's wallet.
            Assert.False(new EditJackpotSettingsViewModel(edit.Bean).WalletEditable);
        }

        /// <summary>
        /// GetErrors gives ValidationErrors groups, which this flattens into single errors so a
        /// test can look for one message.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ValidationError> Errors(ServiceManager.UIComponents.WPF.BaseValidateViewModel viewModel, string propertyName)
        {
            return viewModel.GetErrors(propertyName).Cast<ValidationErrors>().SelectMany(errors => errors.Errors);
        }

        [Fact]
        public void SavedCashDropV2SettingsTellOfChangedDropsAndOfAStartInsideAPastPeriod()
        {
            UiThread.Run(async () =>
            {
                var server = await ContestsSession.Login();
                var id = ContestsSession.Guid("contest-setting-weekly-drop");
                var logic = new TestContestSettingActionLogic(server);
                await logic.Edit(id, ContestType.CashDropV2, ContestSchedulePeriod.Weekly);
                var cashDrop = Assert.IsType<CashDropV2ViewModel>(logic.ViewModel.ParametersViewModel);
                // The stored weekly setting has a prize pool of 500 that does not vary by stakes.
                var pool = (CashDropPrizePoolViewModel)cashDrop.PrizeViewModel;
                Assert.Equal((CashDropPrizeType.PrizePool, false, 500m), (cashDrop.SelectedPrizeType, pool.IsDifferByStakes, pool.Amount));
                cashDrop.PrizeDropsNumber = 12;
                // The controller count is taken first, so the one form the notice's button opens
                // can be told apart.
                var controllers = FormManager.Instance.Controllers.Count;

                // Pressing "View contests list" on the notice opens a contests explorer, one more
                // controller.
                var shown = Dialogs.Answer("View contests list");
                Assert.True(await logic.Save());
                await TestContestSettingActionLogic.Answered(shown, 1);

                // The setting starts on the first day of a past week, so only the drops are told of.
                Assert.Contains("Number of payments has been changed.", Assert.Single(shown));
                // The stored setting starts at the beginning of its period, so only the change of
                // drops is reported.
                Assert.False(logic.Bean.IsStartNotFromPeriodBeginning);
                Assert.Equal(12, ((CashDropV2ContestSettingParameters)(await Stored(server, id)).ContestSettingParameters).PrizeDropsNumber);
                Assert.Equal(controllers + 1, FormManager.Instance.Controllers.Count);
                var explorer = Assert.IsType<ContestSettingExplorer>(FormManager.Instance.Controllers.Last());
                await explorer.OpenNode(server, Assert.Single(explorer.GetNodes(server)));
                // The explorer the notice opened lists only runs of this setting.
                Assert.Equal(new[] { id.Value }, explorer.Rows.Cast<ContestsListReport>().Select(run => run.ContestSettingId.Value).Distinct());

                // A new weekly contest starting on a past Wednesday is told of after its create.
                var create = new TestContestSettingActionLogic(server);
                await create.Create();
                create.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = "Midweek drop " + Guid.NewGuid().ToString("N");
                create.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.CashDropV2;
                var schedule = create.ViewModel.ScheduleViewModel;
                // The weekly schedule is chosen and its start set to a weekday that is not the
                // week's first day.
                schedule.PeriodViewModel = schedule.PeriodViewModelList.OfType<WeeklyViewModel>().Single();
                ((WeeklyViewModel)schedule.PeriodViewModel).ScheduleStartDate = new DateTime(2026, 1, 7);

                // This time the notice is dismissed with "Close", which opens nothing.
                shown = Dialogs.Answer("Close");
                Assert.True(await create.Save());
                await TestContestSettingActionLogic.Answered(shown, 1);

                Assert.Contains("Contest starts not from the beginning of the period.", Assert.Single(shown));
            });
        }
    }
}
