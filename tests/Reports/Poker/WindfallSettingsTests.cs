/*
 * Tests the poker windfall settings window, opened through PokerWindfallSettingsActionLogic in
 * New, Edit or View mode. Its game, parameters, buy-in and prize sections are edited and saved,
 * and each setting is then reopened to confirm what the server stored. Most tests log in through
 * LoginToOwnServer and work on seeded settings such as windfall-setting-1 and windfall-setting-2.
 * The list test uses PokerSession's shared server instead, so it names its setting with a fresh
 * Guid. One test wires two option view models to a bare Messenger and needs no server.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Messages;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using DevExpress.Mvvm;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The poker windfall settings as the windfall jackpot's button opens them: loaded
    /// through the action logic from the server stand-in, edited in their sections and saved back.
    /// </summary>
    public class WindfallSettingsTests
    {
        private static BLBaseGUID Id(string value) => new BLBaseGUID(value);

        /// <summary>
        /// Saves as the window's Save button does; false when the input was refused or not stored.
        /// </summary>
        private static Task<bool> Save(AsyncSaveViewModel viewModel) => ReportsSession.Save(viewModel, TimeSpan.FromSeconds(10));

        /// <summary>
        /// Uses a new action logic on each call, so a reopen always loads the setting from the
        /// server again.
        /// </summary>
        private static async Task<PokerWindfallSettingsViewModel> Open(IServer server, OperationType operationType, string settingId)
        {
            return await new PokerWindfallSettingsActionLogic(server).CreateViewModel(operationType, Id(settingId));
        }

        [Fact]
        public async Task AWindfallSettingOpensFromItsJackpotWithItsSectionsAndIsSavedBack()
        {
            var server = await ReportsSession.LoginToOwnServer();
            // The seeded windfall jackpot stores its setting's id and status, and the test opens
            // the setting by that id.
            var jackpot = (await new JackpotRepository(server).GetJackpot<BLWindfallJackpot>(Id("jackpot-windfall-1"))).Value;
            Assert.Equal("setting-status-virgin", jackpot.WindfallJackpotSettings.WindfallStatus.Value);

            var window = await Open(server, OperationType.Edit, jackpot.WindfallJackpotSettings.WindfallSettingsId.Value);
            // Edit captions read "Edit windfall setting '<name>' #<id>"; View captions use "View"
            // in the same place.
            Assert.Equal("Edit windfall setting 'Windfall $1' #windfall-setting-1", window.Caption);
            Assert.Equal("Virgin", window.StatusName);
            var game = window.GameViewModel;
            Assert.Equal(TournamentType.Poker, game.TournamentType);
            // The game of an existing setting is read-only, while a new setting leaves it
            // editable.
            Assert.True(game.GamesIsReadOnly);
            Assert.Equal(new[] { "TexasHoldemNL", "ChinesePoker" }, game.GameSelectionSingleSelectViewModel.Items.Select(item => item.Key));
            var parameters = Assert.IsType<WindfallPokerGameParametersViewModel>(game.GameParametersViewModel);
            Assert.Equal("levels-turbo", parameters.LevelsStructureSingleSelectionViewModel.SelectedKey.Value);
            Assert.Equal(15, parameters.WindafallGameSpeedPokerViewModel.ActionTimeoutInSeconds);
            Assert.Equal(1m, window.BuyInViewModel.BuyIn);
            Assert.Equal(250m, window.PrizeViewModel.Jackpot);
            Assert.Equal("payout-windfall-3", window.PrizeViewModel.PayoutTablesViewModel.SelectedItem.Key.Value);
            Assert.True(window.PrizeViewModel.RecentWinnersAdditionalViewModel.OptionChecked);
            Assert.False(window.PrizeViewModel.DealMakingAdditionalViewModel.OptionChecked);

            window.Name = "Windfall $2";
            game.Players = 4;
            parameters.WindafallGameSpeedPokerViewModel.ActionTimeoutInSeconds = 20;
            parameters.LevelsStructureSingleSelectionViewModel.SelectedKey = Id("levels-hyper");
            window.BuyInViewModel.BuyIn = 2m;
            window.PrizeViewModel.RecentWinnersAdditionalViewModel.OptionChecked = false;
            var dealMaking = window.PrizeViewModel.DealMakingAdditionalViewModel;
            // SetDefault fills the deal-making fields before the option is checked. After the
            // reopen, ICM is still on and the timeout is 30 minutes, although the test sets only
            // DealTypeEqual.
            dealMaking.SetDefault();
            dealMaking.OptionChecked = true;
            dealMaking.DealTypeEqual = true;
            Assert.True(await Save(window));

            // Reopened in View mode: saving is disabled and the sections are read-only, yet every
            // edit above has persisted.
            var again = await Open(server, OperationType.View, "windfall-setting-1");
            Assert.Equal("View windfall setting 'Windfall $2' #windfall-setting-1", again.Caption);
            Assert.False(again.SaveEnabled);
            Assert.True(again.BuyInViewModel.IsReadOnly && again.GameViewModel.GameParametersViewModel.IsReadOnly);
            Assert.Equal(4, again.GameViewModel.Players);
            var storedParameters = (WindfallPokerGameParametersViewModel)again.GameViewModel.GameParametersViewModel;
            Assert.Equal(20, storedParameters.WindafallGameSpeedPokerViewModel.ActionTimeoutInSeconds);
            Assert.Equal("levels-hyper", storedParameters.LevelsStructureSingleSelectionViewModel.SelectedKey.Value);
            Assert.Equal(2m, again.BuyInViewModel.BuyIn);
            Assert.False(again.PrizeViewModel.RecentWinnersAdditionalViewModel.OptionChecked);
            // With recent winners unchecked, the stored setting keeps no minimum multiplier.
            Assert.Null(again.Setting.ShowRecentWinnersMinMultiplier);
            Assert.True(again.PrizeViewModel.DealMakingAdditionalViewModel.DealTypeIcm && again.PrizeViewModel.DealMakingAdditionalViewModel.DealTypeEqual);
            Assert.Equal(30, again.PrizeViewModel.DealMakingAdditionalViewModel.MakeDealTimeoutMinutes);
            // The jackpot keeps pointing at the setting it was made for.
            Assert.Equal("jackpot-windfall-1", again.Setting.WindfallJackpotId.Value);
        }

        [Fact]
        public async Task AnActiveOfcWindfallOpensReadOnlyWithItsChineseParametersAndTheServerKeepsItUnchanged()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var window = await Open(server, OperationType.View, "windfall-setting-2");
            Assert.Equal(TournamentType.Chinese, window.GameViewModel.TournamentType);
            var parameters = Assert.IsType<WindfallChinesePokerGameParametersViewModel>(window.GameViewModel.GameParametersViewModel);
            Assert.False(parameters.Scoring16Checked);
            Assert.Equal("ofc-royalty-american", parameters.SelectedRoyaltyType.Value);
            Assert.Equal("points-ofc-standard", parameters.LevelsStructureSingleSelectionViewModel.SelectedKey.Value);
            Assert.True(parameters.WindafallGameSpeedChineseViewModel.IsEnabledFantasyTimeout);
            Assert.Equal(60, parameters.WindafallGameSpeedChineseViewModel.FantasyTimeoutInSeconds);
            // This setting opens in View mode, so the window offers no save.
            Assert.False(window.SaveEnabled);
            Assert.False(window.PrizeViewModel.BountyJackpotAdditionalViewModel.OptionVisible);

            // No fantasy: its timeout can no longer be edited.
            parameters.SelectedFantasyType = Id("ofc-fantasy-none");
            Assert.False(parameters.WindafallGameSpeedChineseViewModel.IsEnabledFantasyTimeout);

            window.Setting.Name = "Changed";
            // Saving through the repository bypasses the window. The server refuses it, and the
            // reopen still shows the stored name "Windfall OFC".
            Assert.False(await new PokerWindfallSettingRepository(server).Save(window.Setting));
            Assert.Equal("Windfall OFC", (await Open(server, OperationType.View, "windfall-setting-2")).Name);
        }

        [Fact]
        public async Task ATournamentJackpotIsPickedForTheWindfallWithItsFeeAndDroppedWithIt()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var context = new SessionContext(server);
            // Creates the tournament jackpot that the picker must later list; chance 1 and initial
            // amount 50 are enough for the save to pass.
            var create = new CreateTournamentJackpotViewModel(new JackpotRepository(server), context, null);
            create.GeneralSettingsViewModel.Name = "Windfall side jackpot";
            create.GeneralSettingsViewModel.InitialAmount = 50m;
            create.ChanceToWin = 1m;
            Assert.True(await Save(create));

            var window = await Open(server, OperationType.Edit, "windfall-setting-1");
            var option = window.PrizeViewModel.JackpotAdditionalViewModel;
            var picker = option.JackpotSingleSelectionViewModel;
            Assert.True(picker.CreateEnabled && picker.EditEnabled && picker.ViewEnabled);
            // The picker lists jackpots by name as Value, so the new jackpot is found under its
            // own name.
            var created = picker.Items.Single(item => item.Value == "Windfall side jackpot");
            Assert.False(option.OptionChecked);
            Assert.False(window.BuyInViewModel.JackpotFeeVisibility);

            // The flag is set first, then the command runs. The command is what makes the buy-in
            // section show the jackpot fee.
            option.OptionChecked = true;
            option.CheckOptionCommand.Execute(null);
            Assert.True(window.BuyInViewModel.JackpotFeeVisibility);
            picker.SelectedKey = created.Key;
            window.BuyInViewModel.JackpotFee = 0.5m;
            Assert.True(await Save(window));

            // Reopened in Edit mode, the option is checked with the picked jackpot and the 0.5
            // fee.
            window = await Open(server, OperationType.Edit, "windfall-setting-1");
            option = window.PrizeViewModel.JackpotAdditionalViewModel;
            Assert.True(option.OptionChecked);
            Assert.Equal(created.Key, option.JackpotSingleSelectionViewModel.SelectedKey);
            Assert.Equal(0.5m, window.BuyInViewModel.JackpotFee);

            // Unchecking hides and clears the fee, and the setting is saved without a jackpot.
            option.UnCheckOptionCommand.Execute(null);
            Assert.Equal(0m, window.BuyInViewModel.JackpotFee);
            Assert.True(await Save(window));
            // Get's result is unwrapped twice. The stored setting has no jackpot and a zero fee.
            var stored = (await new PokerWindfallSettingRepository(server).Get(Id("windfall-setting-1"))).Value.Value;
            Assert.Null(stored.JackpotId);
            Assert.Equal(0m, stored.JackpotFee);
        }

        [Fact]
        public async Task SeatsAreCheckedAgainstTheGameAndOneBuyInKindAlwaysStaysChecked()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var window = await Open(server, OperationType.Edit, "windfall-setting-1");
            var game = window.GameViewModel;
            // Ten seats fail validation for this game, and Save returns false rather than storing
            // them; two seats pass.
            game.Players = 10;
            Assert.False(game.Validate(nameof(GameViewModel.Players)));
            Assert.False(await Save(window));
            game.Players = 2;
            Assert.True(game.Validate(nameof(GameViewModel.Players)));
            // A whitespace-only name fails validation of the whole window.
            window.Name = " ";
            Assert.False(window.Validate());

            // Unchecking the only buy-in kind checks it again; with another one checked it stays off.
            var buyIn = window.BuyInViewModel;
            // The property is set before the command runs, so the command sees cash unchecked.
            // With no other buy-in kind on, it checks cash again.
            buyIn.AllowCash = false;
            buyIn.ClickAllowCashCommand.Execute(null);
            Assert.True(buyIn.AllowCash);
            // With tickets allowed, cash may stay unchecked.
            buyIn.AllowTickets = true;
            buyIn.AllowCash = false;
            buyIn.ClickAllowCashCommand.Execute(null);
            Assert.False(buyIn.AllowCash);
        }

        [Fact]
        public void FlipoutAndAllInOrFoldExcludeEachOtherAndFollowTheGame()
        {
            // Both options share this messenger, which is how checking one changes the other.
            var messenger = new Messenger();
            var flipout = new FlipoutAdditionalViewModel(messenger);
            var allInOrFold = new AllInOrFoldAdditionalViewModel(messenger);

            flipout.OptionChecked = true;
            flipout.CheckOptionCommand.Execute(null);
            Assert.False(allInOrFold.OptionEnabled);
            flipout.UnCheckOptionCommand.Execute(null);
            Assert.True(allInOrFold.OptionEnabled);

            // A game without the options disables and unchecks both; unchecking the other option
            // does not enable them again.
            allInOrFold.OptionChecked = true;
            // The message disables and unchecks both options. A later uncheck does not re-enable
            // the other option while the game forbids them.
            messenger.Send(new OptionEnabledMessage(false));
            Assert.False(allInOrFold.OptionChecked || allInOrFold.OptionEnabled || flipout.OptionEnabled);
            allInOrFold.UnCheckOptionCommand.Execute(null);
            Assert.False(flipout.OptionEnabled);
            messenger.Send(new OptionEnabledMessage(true));
            Assert.True(flipout.OptionEnabled && allInOrFold.OptionEnabled);
        }
    

        [Fact]
        public async Task AWindfallSettingCreatedFromTheListIsListedAndOpensForEditingFromItsRow()
        {
            var server = await PokerSession.Login();
            // The Guid keeps this name unique on PokerSession's shared server, where earlier runs'
            // settings stay listed.
            var name = "Windfall " + System.Guid.NewGuid();
            var node = ReportsSession.Node(ServerExplorer.NAME, PokerRegistrator.FOLDER, PokerRegistrator.WINDFALL_SETTINGS);
            // The list node has exactly one tree action, which creates a setting, and its default
            // action opens one.
            Assert.IsType<CreatePokerWindfallSettingsAction>(node.TreeActions.Single());
            Assert.IsType<OpenPokerWindfallSettingsAction>(node.DefaultAction);

            // The tree action's logic opens a new setting with the sections' defaults.
            var logic = new PokerWindfallSettingsActionLogic(server);
            // New mode takes no id; the values asserted below are the sections' defaults.
            var window = await logic.CreateViewModel(OperationType.New, null);
            Assert.Equal("New windfall setting", window.Caption);
            Assert.False(window.GameViewModel.GamesIsReadOnly);
            Assert.Equal(3, window.GameViewModel.Players);
            Assert.Equal(0.01m, window.BuyInViewModel.BuyIn);
            Assert.Equal("payout-windfall-3", window.PrizeViewModel.PayoutTablesViewModel.SelectedItem.Key.Value);
            window.Name = name;
            window.GameViewModel.GameSelectionSingleSelectViewModel.SelectedKey = "TexasHoldemNL";
            window.BuyInViewModel.BuyIn = 5m;
            Assert.True(await Save(window));

            var explorer = await ReportsSession.Open(server, node);
            var row = explorer.Rows.Cast<BLPokerWindfallSettings>().Single(r => r.Name == name);
            Assert.Equal("Virgin", row.Status.Value);
            Assert.Equal("TexasHoldemNL", row.Game);
            Assert.Equal(5m, row.BuyIn);
            // A listed Virgin setting maps to Edit mode.
            Assert.Equal(OperationType.Edit, logic.GetOperationType((BLBaseGUID)row.Status.Selected));
            var opened = await logic.CreateViewModel(OperationType.Edit, row.Guid);
            // The row's Guid is the id shown in the caption.
            Assert.Equal("Edit windfall setting '" + name + "' #" + row.Guid.Value, opened.Caption);
            Assert.True(opened.GameViewModel.GamesIsReadOnly);
            Assert.Equal(5m, opened.BuyInViewModel.BuyIn);
        }

        [Fact]
        public async Task OnlyVirginOrClosedWindfallSettingsOpenForEditingAndOnlyForAnAdminWhoMayEdit()
        {
            var server = await ReportsSession.LoginToOwnServer();
            var constants = SessionDataCache.Instance[server].Constants;
            var statuses = constants.TourneySettingsStatuses;
            // IsEditable treats only Virgin and Closed as editable, and GetOperationType turns
            // Active into View.
            Assert.True(PokerWindfallSettingsActionLogic.IsEditable(constants, statuses.Virgin));
            Assert.True(PokerWindfallSettingsActionLogic.IsEditable(constants, statuses.Closed));
            Assert.False(PokerWindfallSettingsActionLogic.IsEditable(constants, statuses.Active));
            Assert.Equal(OperationType.View, new PokerWindfallSettingsActionLogic(server).GetOperationType(statuses.Active));

            var siteAdmin = await ReportsSession.LoginToOwnServer("siteadmin");
            // The same Virgin status opens in View mode for "siteadmin", so the operation type
            // depends on the logged-in admin as well as on the status.
            Assert.Equal(OperationType.View, new PokerWindfallSettingsActionLogic(siteAdmin).GetOperationType(statuses.Virgin));
        }
    }
}
