using System;
using System.Linq;
using System.Threading.Tasks;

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
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.View;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View;
using Com.Torsatra.ServiceManager.ReportsBase;

using DevExpress.Mvvm;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Contests
{
    /// <summary>
    /// The contest setting editor's logic with its view model kept instead of its window shown.
    /// </summary>
    internal class TestContestSettingActionLogic : ContestSettingActionLogic
    {
        public TestContestSettingActionLogic(IServer server) : base(server, ReportLinksManager.Instance)
        {
        }

        public ContestSettingsViewModel ViewModel { get; private set; }

        protected override void Show(ContestSettingsViewModel viewModel)
        {
            ViewModel = viewModel;
        }

        /// <summary>
        /// Saves as the Save button does and waits for the server's answer.
        /// </summary>
        public async Task<bool> Save()
        {
            var saved = new TaskCompletionSource<bool>();
            ViewModel.Saved += ok => saved.TrySetResult(ok);
            ViewModel.SaveCommand.Execute(null);
            var done = await Task.WhenAny(saved.Task, Task.Delay(5000));
            Assert.True(done == saved.Task, "The editor did not save (invalid input?)");
            return saved.Task.Result;
        }
    }

    /// <summary>
    /// C1-C3: creating, editing and cloning a contest setting through the editor's logic, its view
    /// model and the server stand-in.
    /// </summary>
    public class ContestSettingEditorTests
    {
        static ContestSettingEditorTests()
        {
            // The schedule starts in the time zone of the client's offset, which the stand-in offers as UTC.
            TimeZoneManager.Instance.Offset = TimeSpan.Zero;
        }

        private static async Task<ContestSetting> Stored(IServer server, BLBaseGUID id)
        {
            var result = await new ContestSettingRepository(server).GetContestSetting(id);
            Assert.True(result.IsLoaded);
            return result.Value;
        }

        [Fact]
        public async Task C1_CreatedCashDropSettingIsSavedWithItsContentParametersAndSchedule()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);

            await logic.Create();

            var viewModel = logic.ViewModel;
            Assert.False(viewModel.IsLoading);
            Assert.True(viewModel.IsCreateMode);
            Assert.Equal("Create contest setting", viewModel.Caption);
            var name = "Summer drop " + Guid.NewGuid().ToString("N");
            viewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            viewModel.ContestTypeViewModel.SelectedKey = ContestType.CashDrop;
            var cashDrop = Assert.IsType<CashDropViewModel>(viewModel.ParametersViewModel);
            Assert.False(cashDrop.RegistrationRequiredEnabled);
            cashDrop.Pot = 2m;
            cashDrop.Fee = 0.4m;
            cashDrop.MaxFee = 1m;
            cashDrop.PayoutDateType = CashDropPayoutDateType.NextDay;
            cashDrop.NextDayTime = new TimeSpan(12, 0, 0);
            viewModel.EnableNow = true;

            Assert.True(await logic.Save());

            var row = await ContestsSession.FindByName(server, name);
            Assert.Equal(("Cash Drop", "Enabled", ContestSchedulePeriod.OnlyOnce), (row.ContestType.Value, row.Status, row.SchedulePeriod));
            var stored = await Stored(server, row.Guid);
            var parameters = Assert.IsType<CashDropContestSettingParameters>(stored.ContestSettingParameters);
            Assert.Equal((0.4m, 1m, 2m, CashDropPayoutDateType.NextDay, new TimeSpan(12, 0, 0)),
                         (parameters.JackpotFee, parameters.JackpotMaxFee, parameters.JackpotPartOfPot, parameters.PayoutDateType, parameters.PayoutDayTime));
            Assert.Equal("en", stored.Content.Single().LanguageCode.Code);
            Assert.Equal(100, stored.Priority);
        }

        [Fact]
        public async Task C2_EditingKeepsTheIdAndChangesTheStoredSetting()
        {
            var server = await ContestsSession.Login();
            var create = new TestContestSettingActionLogic(server);
            await create.Create();
            var name = "Edited drop " + Guid.NewGuid().ToString("N");
            create.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            Assert.True(await create.Save());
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
            Assert.Equal(0.01m, cashDrop.Fee);
            cashDrop.Pot = 3m;
            cashDrop.Fee = 1.5m;
            cashDrop.MaxFee = 2m;
            viewModel.RestrictionsViewModel.Priority = 7;

            Assert.True(await edit.Save());

            var stored = await Stored(server, id);
            Assert.Equal((1.5m, 7), (((CashDropContestSettingParameters)stored.ContestSettingParameters).JackpotFee, stored.Priority));
            Assert.Equal(name, (await ContestsSession.FindByName(server, name)).Name);
        }

        [Fact]
        public async Task C2_AOneOffContestBeingPaidOpensWithItsParametersAndFinalPrizesLocked()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);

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
        public async Task C3_CloneIsSavedAsANewSettingAndLeavesTheOriginal()
        {
            var server = await ContestsSession.Login();
            var original = ContestsSession.Guid("contest-setting-spring-lottery");
            var logic = new TestContestSettingActionLogic(server);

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
            var copies = explorer.Rows.Cast<ContestSettingsReport>().Where(row => row.Name == "Spring cash drop" && row.Guid.Value != original.Value).ToList();
            Assert.NotEmpty(copies);
            var hands = await Task.WhenAll(copies.Select(async copy => ((CashDropContestSettingParameters)(await Stored(server, copy.Guid)).ContestSettingParameters).NumberOfHands));
            Assert.Contains(45, hands);
            Assert.Equal(20, ((CashDropContestSettingParameters)(await Stored(server, original)).ContestSettingParameters).NumberOfHands);
        }

        [Fact]
        public async Task C8_CashDropV2PrizesAreSavedAsTheChosenKindFlatOrByStakes()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.CashDropV2;
            var cashDrop = Assert.IsType<CashDropV2ViewModel>(logic.ViewModel.ParametersViewModel);
            Assert.Equal(1, cashDrop.PrizeDropsNumber);

            cashDrop.SelectedPrizeType = CashDropPrizeType.PrizePool;
            cashDrop.PrizePoolViewModel.Amount = 300m;
            cashDrop.PrizePoolViewModel.IsDifferByStakes = true;
            cashDrop.PrizeDropsNumber = 4;
            var parameters = (CashDropV2ContestSettingParameters)cashDrop.Save();

            var pool = Assert.IsType<CashDropPrizePoolPrize>(parameters.PrizeSettings);
            Assert.Equal(CashDropPrizeType.PrizePoolDifferByStakes, pool.PrizeType);
            Assert.Equal((300m, "wallet-usd"), (pool.PrizePool.Value, pool.PrizePool.WalletId.Value));
            Assert.Equal(new[] { "wallet-usd", "wallet-eur" }, pool.Multipliers.Select(m => m.WalletId.Value));
            Assert.Equal(4, parameters.PrizeDropsNumber);
            Assert.False(cashDrop.IsPrizeDropNumberChanged);

            cashDrop.SelectedPrizeType = CashDropPrizeType.Jackpot;
            var jackpot = Assert.IsType<CashDropJackpotPrize>(((CashDropV2ContestSettingParameters)cashDrop.Save()).PrizeSettings);
            Assert.Equal((CashDropPrizeType.Jackpot, 0.01m, 0.02m), (jackpot.PrizeType, jackpot.Fee, jackpot.PartOfPot));
            Assert.Empty(jackpot.Multipliers);

            cashDrop.PrizeDropsNumber = 0;
            Assert.True(cashDrop.HasCriticalErrors);
        }

        [Fact]
        public async Task C11_C12_ALotteryIsSavedWithItsTicketsDrawDayAndAZeroPointsTableOverTheCombinations()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            var name = "Lottery " + Guid.NewGuid().ToString("N");
            logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Lottery;
            var lottery = Assert.IsType<LotteryViewModel>(logic.ViewModel.ParametersViewModel);
            Assert.Equal((0.01m, true, "AA"), (lottery.MinRake, lottery.ShouldBeTrusted, lottery.TicketNumberPrefix));

            lottery.TicketNumberPrefix = "A";
            lottery.MinRake = 0m;
            Assert.True(lottery.HasErrors);
            lottery.TicketNumberPrefix = "LT";
            lottery.MinRake = 0.5m;
            lottery.NearestWeekDay = lottery.WeekDays.Last().Key;
            Assert.True(await logic.Save());

            var stored = Assert.IsType<LotteryContestSettingParameters>((await Stored(server, (await ContestsSession.FindByName(server, name)).Guid)).ContestSettingParameters);
            Assert.Equal(("LT", 0.5m, lottery.WeekDays.Last().Key), (stored.TicketNumberPrefix, stored.MinRake, stored.DayOfTheWeekToDraw));
            // C12: the points table starts with every combination at zero points, each row linked to the next.
            Assert.Equal(9, stored.PointsTable.Count);
            Assert.Equal("combination-pair", stored.PointsTable[0].CombinationId.Value);
            Assert.Equal(new int?[] { 1, 2, 3, 4, 5, 6, 7, 8, null }, stored.PointsTable.Select(row => row.NextRowIndex));
            Assert.All(stored.PointsTable, row => Assert.Equal(0, row.Points));
            Assert.Equal(new[] { 1m }, stored.PointsMultipliers.SelectMany(m => m.Values.Select(v => v.Value)).Distinct());
        }

        [Fact]
        public async Task C19_AHighCombinationLeaderboardIsSavedWithTheRewardsTableOfItsGameType()
        {
            var server = await ContestsSession.Login();
            var logic = new TestContestSettingActionLogic(server);
            await logic.Create();
            var name = "HCL " + Guid.NewGuid().ToString("N");
            logic.ViewModel.LocalizedContentViewModel.SelectedLocalizedContent.Name = name;
            logic.ViewModel.ContestTypeViewModel.SelectedKey = ContestType.Hcl;
            var hcl = Assert.IsType<HighCombinationViewModel>(logic.ViewModel.ParametersViewModel);
            Assert.Equal(new[] { "Texas Hold'em", "Omaha" }, hcl.GameTypes.Select(type => type.Value));
            Assert.Equal("game-names-texas-holdem", hcl.SelectedGameType.Value);
            hcl.ChangeGameTypeCommand.Execute(null);
            Assert.True(hcl.MustIncludeCardsVisible);
            hcl.DifferRewardByTableStakes = false;
            Assert.True(await logic.Save());

            var stored = Assert.IsType<HighHandAccumulateLbpContestSettingParameters>((await Stored(server, (await ContestsSession.FindByName(server, name)).Guid)).ContestSettingParameters);
            Assert.Equal("game-names-texas-holdem", stored.GameType.Value);
            // Default rewards score by position; the best combination cannot lose outside Teen Patti.
            Assert.Equal(new[] { "combination-four-of-a-kind", "combination-straight-flush", "combination-royal-flush" }, stored.CombinationsAndRewards.Select(row => row.CombinationId.Value));
            Assert.Equal(new int?[] { 1, 2, null }, stored.CombinationsAndRewards.Select(row => row.PointsForLoss));
            Assert.Equal(new int?[] { 1, 2, 3 }, stored.CombinationsAndRewards.Select(row => row.PointsForWin));
            Assert.Empty(stored.PointsMultipliers);

            // The rewards form edits copies and hands them back by message only on save.
            IMessenger messenger = new Messenger();
            CombinationsAndRewardsChangedMessage sent = null;
            messenger.Register<CombinationsAndRewardsChangedMessage>(this, message => sent = message);
            var table = new CombinationsAndRewardsTableViewModel(messenger);
            table.Init(stored.CombinationsAndRewards, new System.Collections.Generic.Dictionary<BLBaseGUID, string> { [stored.GameType] = "x" }, stored.GameType);
            table.Rows[0].PointsForWin = 10;
            Assert.Equal((1, (CombinationsAndRewardsChangedMessage)null, "combination-royal-flush"), (stored.CombinationsAndRewards[0].PointsForWin, sent, table.GetCombinationName(table.Rows[2])));
            table.Save();
            Assert.Equal(10, sent.CombinationsAndRewardsTableRows[0].PointsForWin);
        }

        [Fact]
        public async Task C9_JackpotSettingsDialogKeepsTheFeeWithinThePartOfPotAndTheMaximum()
        {
            var server = await ContestsSession.Login();
            var sessionData = SessionDataCache.Instance[server];
            var bean = new ContestSettingBean
            {
                OperationType = OperationType.Edit,
                CurrencyWallets = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IReadOnlyList<BLWalletType>>
                {
                    ["Wallets"] = sessionData.GetWalletTypes(WalletAttributes.General).Values.ToList()
                },
                FormatProvider = sessionData.ServerFormatProvider,
                WalletFormatProvider = sessionData.ServerFormatProvider
            };
            var viewModel = new EditJackpotSettingsViewModel(bean) { WalletId = ContestsSession.Guid("wallet-eur"), PartOfPot = 1m, Fee = 0.5m, MaxFee = 2m };

            Assert.False(viewModel.WalletEditable);
            Assert.Equal("EUR", viewModel.MoneyFormat.Symbol);
            Assert.False(viewModel.HasErrors);

            viewModel.Fee = 3m;
            Assert.Contains(Errors(viewModel, nameof(EditJackpotSettingsViewModel.Fee)), error => error.Error == ServiceManager.Reports.Properties.Resources.CASH_DROP_VALIDATION_FEE_LESS_POT);
            Assert.Contains(Errors(viewModel, nameof(EditJackpotSettingsViewModel.MaxFee)), error => error.Error == ServiceManager.Reports.Properties.Resources.CASH_DROP_VALIDATION_MAX_FEE_GREATER_FEE);
            viewModel.PartOfPot = 0m;
            Assert.Contains(Errors(viewModel, nameof(EditJackpotSettingsViewModel.PartOfPot)), error => error.Error == ServiceManager.Reports.Properties.Resources.VALUE_CANT_BE_EMPTY);
        }

        private static System.Collections.Generic.IEnumerable<ValidationError> Errors(ServiceManager.UIComponents.WPF.BaseValidateViewModel viewModel, string propertyName)
        {
            return viewModel.GetErrors(propertyName).Cast<ValidationErrors>().SelectMany(errors => errors.Errors);
        }

        [Fact]
        public async Task C8_C10_AStoredCashDropV2SettingOpensAndItsChangedDropCountIsSavedAndTold()
        {
            var server = await ContestsSession.Login();
            var id = ContestsSession.Guid("contest-setting-weekly-drop");
            var logic = new TestContestSettingActionLogic(server);
            await logic.Edit(id, ContestType.CashDropV2, ContestSchedulePeriod.Weekly);
            var cashDrop = Assert.IsType<CashDropV2ViewModel>(logic.ViewModel.ParametersViewModel);
            Assert.Equal((CashDropPrizeType.PrizePool, false, 500m), (cashDrop.SelectedPrizeType, cashDrop.PrizePoolViewModel.IsDifferByStakes, cashDrop.PrizePoolViewModel.Amount));

            cashDrop.PrizeDropsNumber = 12;
            // C10: a changed number of drops is what the editor tells of after the save.
            Assert.True(cashDrop.IsPrizeDropNumberChanged);
            Assert.True(await logic.Save());

            var stored = (CashDropV2ContestSettingParameters)(await Stored(server, id)).ContestSettingParameters;
            Assert.Equal(12, stored.PrizeDropsNumber);
            Assert.Equal(500m, Assert.IsType<CashDropPrizePoolPrize>(stored.PrizeSettings).PrizePool.Value);
        }
    }
}
