/*
 * Drives the Poker settings nodes of the Server Explorer: payout tables and Sit'n'Go settings are
 * created through their repositories or editor view models, then found again in a freshly opened
 * or reloaded list, and their row actions are judged with one row selected. Node finds a child of
 * the Poker folder by caption, Open loads it into a new ServerExplorer, and State selects a row
 * before asking an action's state, so every action check follows a selection. NewSitNGo and Check
 * are shared with the satellite series tests, which build their steps in the same editor. Features
 * such as knockout, windfall and satellites are added through FeatureManager inside the tests that
 * need them.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.CheckOption;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Settings.SatelliteSeries;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Sit_N_Go;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Poker
{
    /// <summary>
    /// The Poker settings lists as the Server Explorer opens them, and their row actions.
    /// </summary>
    public class PokerSettingsTests
    {
        /// <summary>
        /// Single throws unless the Poker folder and the caption each match exactly one node, so a
        /// node renamed or registered twice fails here before any report opens.
        /// </summary>
        private static BLReportNode Node(string caption) =>
            ReportNodesManager.Instance.GetNodes(ServerExplorer.NAME).Single(n => n.Caption == PokerRegistrator.FOLDER).Children.Single(n => n.Caption == caption);

        /// <summary>
        /// Every call makes a new explorer, so its rows are the server's at that moment; an
        /// explorer kept for longer needs LoadReport to show later changes.
        /// </summary>
        private static async Task<ServerExplorer> Open(IServer server, string caption)
        {
            var explorer = new ServerExplorer();
            await explorer.OpenNode(server, Node(caption));
            return explorer;
        }

        /// <summary>
        /// The selection comes first because CheckActionState reads it from the explorer passed in
        /// ActionArgs; replacing it with a one-row array drops any earlier selection.
        /// </summary>
        private static ActionState State(IAction action, ServerExplorer explorer, BLBase row)
        {
            explorer.SetSelectedObjects(new[] { row });
            return action.CheckActionState(new ActionArgs(explorer, false));
        }

        [Fact]
        public async Task PayoutTablesListShowsTheStoredTablesAndOffersEditOnlyWhileEditable()
        {
            var server = await PokerSession.Login();
            // The GUID in the name keeps this table apart from tables of other runs, so Single
            // below finds just this one.
            var name = "Poker list " + Guid.NewGuid();
            var created = await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable(name, BLFloatPayoutTable.GetDefaultColumns(), null));
            // IsLoaded on the returned result shows the table was stored.
            Assert.True(created.IsLoaded);

            // The list, its tree action (create) and row actions (view by default, edit).
            var node = Node(PokerRegistrator.PAYOUT_TABLES);
            Assert.IsType<CreatePayoutTableAction>(node.TreeActions.Single());
            Assert.IsType<ViewPayoutTableAction>(node.DefaultAction);
            var explorer = await Open(server, PokerRegistrator.PAYOUT_TABLES);
            var row = explorer.Rows.Cast<BLPayoutTablesListItem>().Single(r => r.Name == name);
            // A table built from the default columns is listed as cash by place.
            Assert.Equal(PayoutStructureType.CashByPlace, row.StructureTypeId);
            var edit = node.RowActions.OfType<EditPayoutTableAction>().Single();
            Assert.Equal(ActionState.Normal, State(edit, explorer, row));

            // Once a setting uses the table it is listed as not editable, and edit is disabled.
            var setting = new BLTournamentSetting(TourneyTypes.SitAndGo, server) { Name = "Uses " + name };
            // SetPayoutTable ties the setting to the table's id; saving the setting is what makes
            // the list mark the table as not editable once it is reloaded.
            setting.SetPayoutTable(PayoutStructureType.CashByPlace, row.Guid.GetBase());
            Assert.True(await new TournamentSettingRepository(server).Save(setting));
            // The explorer is reloaded in place, and the row must be fetched again because the old
            // row object keeps its old Editable value.
            await explorer.LoadReport();
            row = explorer.Rows.Cast<BLPayoutTablesListItem>().Single(r => r.Name == name);
            Assert.False(row.Editable);
            Assert.Equal(ActionState.Disabled, State(edit, explorer, row));
        }

        /// <summary>
        /// A new Sit'n'Go setting in its editor (the tree action's logic), filled in as an admin does:
        /// a name in German only, the game, buy-in and fee (a payout table is made for it to pick).
        /// </summary>
        internal static async Task<TournamentSettingViewModel> NewSitNGo(IServer server, string name)
        {
            // A payout table is created first so the editor has one to pick; the result of this
            // call is not checked.
            await new PokerPayoutTableRepository(server).CreatePayoutTable(
                new BLFloatPayoutTable("Sit'n'Go table " + Guid.NewGuid(), BLFloatPayoutTable.GetDefaultColumns(), null));
            // Create with no status and no id opens an empty editor.
            var viewModel = await new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo).CreateViewModel(OperationType.Create, null, null);
            var general = viewModel.TournamentSettingGeneralViewModel;
            // Only the German text gets a name; Single throws unless exactly one of the localized
            // texts is German.
            general.LocalizedTextViewModels.Single(text => text.LanguageCode.Code == "de").Name = name;
            general.GameSelectionSingleSelectViewModel.SelectedKey = "TexasHoldemNL";
            general.BuyInViewModel.BuyIn = 10m;
            general.BuyInViewModel.Fee = 1m;
            // The command is run after buy-in and fee are set, as the editor does when the buy-in
            // changes.
            general.BuyInViewModel.BuyInChangedCommand.Execute(null);
            return viewModel;
        }

        [Fact]
        public async Task ASitNGoMadeInItsEditorIsListedOpensForEditingAndIsSavedAgainAndCloned()
        {
            var server = await PokerSession.Login();
            var node = Node(PokerRegistrator.SIT_N_GO);
            Assert.IsType<CreateSitNGoSettingAction>(node.TreeActions.Single());
            Assert.IsType<OpenSitNGoSettingAction>(node.DefaultAction);
            Assert.Contains(node.RowActions, action => action is CloneSitNGoSettingAction);

            // Creating: a name is needed in some language.
            var name = "SnG " + Guid.NewGuid();
            // An empty German name is given first so that Validate fails; once the name is filled
            // in, the save must succeed within ten seconds.
            var create = await NewSitNGo(server, "");
            Assert.Equal("Create Sit'n'Go setting", create.Caption);
            Assert.False(create.Validate());
            create.TournamentSettingGeneralViewModel.LocalizedTextViewModels.Single(text => text.LanguageCode.Code == "de").Name = name;
            Assert.True(await ReportsSession.Save(create, TimeSpan.FromSeconds(10)));

            // Listed under its name as a new (virgin) setting with "buy-in + fee"; it opens for
            // editing, the running one of the server for viewing only, and not at all for an admin with
            // neither permission.
            var explorer = await Open(server, PokerRegistrator.SIT_N_GO);
            var row = explorer.Rows.Cast<BLSitNGo>().Single(r => r.Name == name);
            // BuyInCostDetails joins buy-in and fee as "10 + 1".
            Assert.Equal(("Virgin", "10 + 1", TournamentType.Poker), (row.Status.GetCurrentItemText, row.BuyInCostDetails, row.TournamentType));
            var logic = new OpenTournamentSettingActionLogic(server, TourneyTypes.SitAndGo);
            Assert.True(logic.EditSettingEnabled(row));
            // The server's running Turbo Sit'n'Go is listed too, but EditSettingEnabled is false
            // for it.
            Assert.False(logic.EditSettingEnabled(explorer.Rows.Cast<BLSitNGo>().Single(r => r.Name == "Turbo Sit'n'Go")));
            var siteAdmin = await ServerManager.Instance.Login(PokerSession.Url, "siteadmin", "siteadmin");
            // The site admin session has neither permission, so Call throws TorsatraException for
            // the very row this admin may edit.
            Assert.Throws<TorsatraException>(() => new OpenTournamentSettingActionLogic(siteAdmin, TourneyTypes.SitAndGo).Call(row));

            // Editing: the name and the game come back (the game is kept), and a change is saved.
            var editor = new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo);
            // Edit passes the row's current status text and id, so the editor loads the stored
            // values of that setting.
            var edit = await editor.CreateViewModel(OperationType.Edit, row.Status.GetCurrentItemText, row.Guid);
            var general = edit.TournamentSettingGeneralViewModel;
            Assert.Equal($"Edit Sit'n'Go setting '{name}' #{row.Guid}", edit.Caption);
            // GamesIsReadOnly is true: the game cannot be changed while editing.
            Assert.Equal((name, "TexasHoldemNL", true), (general.SelectedLocalizedTextViewModel.Name, general.GameSelectionSingleSelectViewModel.SelectedKey, general.GamesIsReadOnly));
            general.BuyInViewModel.BuyIn = 20m;
            // Only the buy-in changes; the fee stays 1, so the list later shows "20 + 1".
            Assert.True(await ReportsSession.Save(edit, TimeSpan.FromSeconds(10)));

            // Cloning: a new virgin setting under its own name; the stored one stays as it was.
            var clone = await editor.CreateViewModel(OperationType.Clone, null, row.Guid);
            // A clone has no SettingId, and its game can be changed again, unlike in Edit.
            Assert.Equal(("Clone Sit'n'Go setting", null, false), (clone.Caption, clone.SettingId, clone.TournamentSettingGeneralViewModel.GamesIsReadOnly));
            clone.TournamentSettingGeneralViewModel.LocalizedTextViewModels.Single(text => text.LanguageCode.Code == "de").Name = name + " copy";
            Assert.True(await ReportsSession.Save(clone, TimeSpan.FromSeconds(10)));
            await explorer.LoadReport();
            // Both rows start with the name, and sorting puts the original before the copy; the
            // clone was taken after the edit, so it also has buy-in 20.
            var rows = explorer.Rows.Cast<BLSitNGo>().Where(r => r.Name.StartsWith(name)).OrderBy(r => r.Name).ToList();
            Assert.Equal(new[] { (name, "20 + 1", "Virgin"), (name + " copy", "20 + 1", "Virgin") },
                rows.Select(r => (r.Name, r.BuyInCostDetails, r.Status.GetCurrentItemText)));
            // The original keeps its Guid, so the edit was saved over the stored setting rather
            // than as a new one.
            Assert.Equal(row.Guid, rows[0].Guid);
        }

        /// <summary>
        /// Checks an option's box, as the editor's check box does.
        /// </summary>
        internal static void Check(IOptionViewModel option)
        {
            // The flag is set before the command runs, so the command finds the box checked.
            option.OptionChecked = true;
            option.CheckOptionCommand.Execute(null);
        }

        [Fact]
        public async Task AKnockoutSitNGoKeepsItsBountyWhenEditedWithTheKnockoutLicenceOrWithout()
        {
            var server = await PokerSession.Login();
            // The knockout feature is added for this server before the editor is built.
            FeatureManager.Instance.AddFeature(FeatureKeys.KNOCKOUT_TOURNAMENTS, new BLFeatureConfigItem(nameof(FeatureKeys.KNOCKOUT_TOURNAMENTS), null), server);
            var create = await NewSitNGo(server, "Knockout " + Guid.NewGuid());
            // Checking the single knockout option is what goes with the knockout bounty set next,
            // 3.
            Check(create.TournamentSettingGeneralViewModel.SingleKnockoutViewModel);
            create.TournamentSettingGeneralViewModel.BuyInViewModel.KnockoutBounty = 3m;
            Assert.True(await ReportsSession.Save(create, TimeSpan.FromSeconds(10)));

            // Opened for editing, by this admin and by one whose server has no knockout licence, the
            // bounty is shown, and a changed buy-in is saved with it.
            foreach (var admin in new[] { server, await PokerSession.Login() })
            {
                var edit = await new TournamentSettingActionLogic(admin, TourneyTypes.SitAndGo).CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
                var buyIn = edit.TournamentSettingGeneralViewModel.BuyInViewModel;
                Assert.Equal((true, 3m), (buyIn.KnockoutBountyVisible, buyIn.KnockoutBounty));
                buyIn.BuyIn = 11m;
                Assert.True(await ReportsSession.Save(edit, TimeSpan.FromSeconds(10)));
                var stored = (await new TournamentSettingRepository(server).Get(create.Setting.Guid)).Value;
                // After each edit the stored setting has buy-in 11, bounty 3 and the Single
                // knockout type of the server's constants.
                Assert.Equal((11m, 3m, SessionDataCache.Instance[server].Constants.KnockoutType.Single), (stored.BuyIn, stored.KnockoutBounty, stored.KnockoutType));
            }
        }

        [Fact]
        public async Task ASitNGosAddonLateRegistrationAndReEntryAloneAreListedAndOpenAgainAsSaved()
        {
            var server = await PokerSession.Login();
            var name = "Add-on " + Guid.NewGuid();
            var create = await NewSitNGo(server, name);
            var buyIn = create.TournamentSettingGeneralViewModel.BuyInViewModel;
            // The add-on costs a prize fee of 1 plus a fee of 0.1 and gives 1500 chips; rebuy
            // chips and timeout are filled in next, though no rebuy box is checked.
            Check(buyIn.AddonViewModel);
            (buyIn.AddonViewModel.AddonPrizeFee, buyIn.AddonViewModel.AddonFee, buyIn.AddonViewModel.AddonChips) = (1m, 0.1m, 1500m);
            (buyIn.RebuysViewModel.RebuyChips, buyIn.RebuysViewModel.RebuyTimeOut) = (1500m, 30);
            // Protection cannot be checked until late registration is, so the order of the Check
            // calls below matters.
            Assert.False(buyIn.LateRegistrationProtectionViewModel.OptionEnabled);
            Check(buyIn.LateRegistrationViewModel);
            Check(buyIn.LateRegistrationProtectionViewModel);
            Check(buyIn.ReEntryViewModel);
            Assert.True(await ReportsSession.Save(create, TimeSpan.FromSeconds(10)));

            // Listed with its game and what its rebuy (prefilled with the buy-in and fee) and add-on cost.
            var explorer = await Open(server, PokerRegistrator.SIT_N_GO);
            var row = explorer.Rows.Cast<BLSitNGo>().Single(r => r.Name == name);
            // The rebuy is prefilled with buy-in plus fee, 10 + 1 = 11, and the add-on costs its
            // prize fee plus fee, 1 + 0.1 = 1.1.
            Assert.Equal(("TexasHoldemNL", "11", "1.1"), (row.Game, row.RebuyCostDetails, row.AddonCostDetails));

            // Opened again: the add-on, late registration with its protection, and re-entry without multi-entry.
            var edit = await new TournamentSettingActionLogic(server, TourneyTypes.SitAndGo).CreateViewModel(OperationType.Edit, "Virgin", row.Guid);
            buyIn = edit.TournamentSettingGeneralViewModel.BuyInViewModel;
            Assert.Equal((1m, 0.1m, 1500m), (buyIn.AddonViewModel.AddonPrizeFee, buyIn.AddonViewModel.AddonFee, buyIn.AddonViewModel.AddonChips));
            // Multi-entry stays off because only re-entry was checked.
            Assert.Equal((true, true, true, true, false), (buyIn.AddonViewModel.OptionChecked, buyIn.LateRegistrationViewModel.OptionChecked,
                buyIn.LateRegistrationProtectionViewModel.OptionChecked, buyIn.ReEntryViewModel.OptionChecked, buyIn.MultiEntryViewModel.OptionChecked));
            // The checked protection is saved as the WithProtection late registration type.
            Assert.Equal(SessionDataCache.Instance[server].Constants.LateRegistrationTypes.WithProtection, buyIn.LateRegistrationViewModel.LateRegistrationType);
        }

        [Fact]
        public async Task TheWindfallSettingsTheSatelliteSeriesAndTournamentMoneyAreOfferedOnlyWithTheirFeatures()
        {
            var server = await PokerSession.Login();
            // The folder node itself carries the tree actions, create satellite series among them.
            var folder = ReportNodesManager.Instance.GetNodes(ServerExplorer.NAME).Single(n => n.Caption == PokerRegistrator.FOLDER);
            var explorer = await Open(server, PokerRegistrator.SIT_N_GO);
            var create = folder.TreeActions.OfType<CreateSatelliteSeriesAction>().Single();
            // Shown asks the explorer which of the folder's children are visible for this server
            // at the moment of the call, so it reflects features added later.
            string[] Shown() => explorer.GetVisibleNodes(folder.Children, server).Select(node => node.Caption).ToArray();
            Assert.DoesNotContain(PokerRegistrator.WINDFALL_SETTINGS, Shown());
            Assert.DoesNotContain(PokerRegistrator.TM_ADJUSTMENTS, Shown());
            // Without the satellites feature the create action is Hidden; this tree action is
            // checked with true in ActionArgs, where the row checks in these tests pass false.
            Assert.Equal(ActionState.Hidden, create.CheckActionState(new ActionArgs(explorer, true)));

            foreach (var feature in new[] { FeatureKeys.WINDFALL, FeatureKeys.SATELLITES })
            {
                // Each feature is added with its key's name as config name and nothing more.
                FeatureManager.Instance.AddFeature(feature, new BLFeatureConfigItem(feature.ToString(), null), server);
            }

            // With windfall and satellites both added, the two nodes appear and the create action
            // becomes Normal.
            Assert.Contains(PokerRegistrator.WINDFALL_SETTINGS, Shown());
            Assert.Contains(PokerRegistrator.TM_ADJUSTMENTS, Shown());
            Assert.Equal(ActionState.Normal, create.CheckActionState(new ActionArgs(explorer, true)));
        }
    }
}
