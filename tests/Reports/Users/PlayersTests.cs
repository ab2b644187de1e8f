/*
 * Covers the players' reports: suspicion and fraud-check settings, players' limits, pseudonyms,
 * referred players, personal data and registration settings. Form tests run in UiThread.Run and
 * drive real WinForms controls found through Dialogs.Controls. They wait for the form with
 * UsersSession.Opened and for a condition with UsersSession.Until. The other tests call view
 * models and services directly. NextReload gives a task that completes on the explorer's next
 * ReportChanged event, so it must be created before the save that reloads. Grids lists a form's
 * grids from top to bottom, the order the limit tests index them by.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Explorers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.SuspicionSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PersonalInfo.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.PlayersLimit.GameRestrictions;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Referring.ReferredPlayers;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Verification;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.BonusReward;
using Com.Torsatra.ServiceManager.Tests.Forms;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Users
{
    public class PlayersTests
    {
        /// <summary>
        /// Opens the suspicion settings' edit form from the default action, changes only the ratio
        /// through its NumericUpDown and saves. It then checks the reloaded row: the new ratio and
        /// the unchanged black-list flag.
        /// </summary>
        [Fact]
        public void SuspicionSettingsAreShownAndSavedInTheFormOfTheEditAction() => UiThread.Run(async () =>
        {
            var server = await UsersSession.Login();
            // Only the bet-payout suspicion feature is added, which is why the black-list check
            // box is expected to stay disabled.
            FeatureManager.Instance.AddFeature(FeatureKeys.SUSPICION_PLAYER_BETPAYOUT, new BLFeatureConfigItem("SUSPICION_PLAYER_BETPAYOUT", null), server);
            var node = UsersSession.Node(ServerExplorer.NAME, "Fraud control", "Suspicion settings");
            var explorer = await UsersSession.Open(server, node);
            var row = (BLSuspicionSettings)Assert.Single(explorer.Rows);
            Assert.True(row.CheckUserInBlackList);
            Assert.Equal(10.5m, row.MaxRatio);

            // Without the black list feature only the ratio can be changed.
            explorer.SetSelectedObjects(explorer.Rows);
            node.DefaultAction.Call(new ActionArgs(explorer, false));
            var form = await UsersSession.Opened<EditSuspicionSettingsForm>();
            var ratio = Dialogs.Controls(form).OfType<NumericUpDown>().Single();
            // The ratio control is read and changed only after it becomes enabled, which the test
            // waits for.
            await UsersSession.Until(null, () => ratio.Enabled);
            Assert.False(Dialogs.Controls(form).OfType<CheckBox>().Single().Enabled);
            Assert.Equal(10.5m, ratio.Value);
            ratio.Value = 3.25m;
            // Subscribing before the Save click makes sure the ReportChanged raised by the save is
            // not missed.
            var reloaded = NextReload(explorer);
            Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "Save").PerformClick();
            await reloaded;
            await UsersSession.Until(null, () => form.IsDisposed);

            Assert.True(form.IsDisposed);
            row = (BLSuspicionSettings)Assert.Single(explorer.Rows);
            Assert.True(row.CheckUserInBlackList);
            Assert.Equal(3.25m, row.MaxRatio);
        });

        /// <summary>
        /// Loads the fraud-check settings row into its view model and checks the displayed values.
        /// It then turns the check on, changes the first cache time to 15 minutes and saves. The
        /// reloaded row must show the same settings as a TimeSpan.
        /// </summary>
        [Fact]
        public async Task IovationSettingsAreLoadedIntoTheEditorAndSavedBack()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Fraud control", "Iovation settings");
            var explorer = await UsersSession.Open(server, node);
            var settings = (BLIovationSettings)Assert.Single(explorer.Rows);
            var viewModel = new IovationSettingsViewModel(settings, new IovationSettingsService(server, explorer));
            // Load is synchronous here, so the values can be read right after it.
            viewModel.Load();
            Assert.Equal("default", viewModel.BusinessRule);
            Assert.Equal(2, viewModel.PossibleDenialItems.Count);
            // 5400000 ms of caching are shown as 90 minutes.
            Assert.Equal(90, viewModel.CachingSettingsList.First().CacheTime);
            Assert.Equal("is not specified", viewModel.CertificateCaption);

            viewModel.Enabled = true;
            viewModel.CachingSettingsList.First().CacheTime = 15;
            // Created before the save so that the reload it triggers completes the task.
            var reloaded = NextReload(explorer);
            Assert.True(await ReportsSession.Save(viewModel));
            await reloaded;

            settings = (BLIovationSettings)Assert.Single(explorer.Rows);
            Assert.True(settings.CheckEnabled);
            Assert.Equal(TimeSpan.FromMinutes(15), settings.CachingSettings.First().Expiration);
            Assert.False(settings.CertificateIsSpecified);
        }

        /// <summary>
        /// Completes on the first ReportChanged after the call. TrySetResult lets later events pass
        /// without an error. The handler is never removed, so it stays attached to the explorer.
        /// </summary>
        private static Task NextReload(BLControllerBase explorer)
        {
            var reloaded = new TaskCompletionSource<bool>();
            explorer.ReportChanged += (sender, e) => reloaded.TrySetResult(true);
            return reloaded.Task;
        }

        /// <summary>
        /// Filters the limits report by login and limit type and checks that the default action is
        /// Disabled for the rows found with the first login. It edits and deletes limits in the
        /// form, then reopens it to check what was kept. Finally it shows that Escape discards an
        /// edit.
        /// </summary>
        [Fact]
        public void PlayersLimitsAreFilteredAndEditedInTheirFormOnlyForEnabledPlayers() => UiThread.Run(async () =>
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Players", "Players' limits");
            var explorer = await UsersSession.Open(server, node);
            Assert.Equal(2, explorer.Rows.Count);

            // The filter object is changed in place and takes effect on the next LoadReport.
            var filter = (PlayersRestrictionsFilter)explorer.CurrentFilter;
            filter.Login.Value = "bob";
            await explorer.LoadReport();
            explorer.SetSelectedObjects(explorer.Rows);
            Assert.Equal(ActionState.Disabled, node.DefaultAction.CheckActionState(new ActionArgs(explorer, false)));
            filter.LimitType.Select(new object[] { UsersSession.Id("restriction-type-loss") });
            // "ALI" in capitals still finds exactly one row once the loss-limit type is also
            // selected.
            filter.Login.Value = "ALI";
            await explorer.LoadReport();
            var alice = (PlayersRestrictionsReport)Assert.Single(explorer.Rows);
            Assert.Equal("Loss limit, LimitsOnPokerSessions", alice.Limits);

            // The form shows both kinds of limits, with the fields that they load and send.
            explorer.SetSelectedObjects(new[] { alice });
            node.DefaultAction.Call(new ActionArgs(explorer, false));
            var form = await UsersSession.Opened<GameRestrictionsForm>();
            // Ordered by position: grids[0] holds the general restrictions and grids[1] the limits
            // on poker sessions.
            var grids = Grids(form);
            Assert.Equal(100m, ((GameRestriction)grids[0].Rows[0].DataBoundItem).ChipsLimit.Value.Value);
            Assert.True((bool)grids[1].Rows[0].Cells[nameof(LimitsOnPokerSessionsGameRestriction.Cooldown)].Value);
            // Only these four columns of the poker-session grid are editable.
            Assert.Equal(new[] { "Cooldown", "CooldownPeriod", "LossAmount", "LossPeriod" }, grids[1].Columns.Cast<DataGridViewColumn>().Where(column => !column.ReadOnly).Select(column => column.Name));
            // A time that is not a number is refused with the program's message; an amount is edited as the cell shows it.
            var shown = Dialogs.Answer("OK");
            Driver.Type(grids[0].Rows[0].Cells[nameof(GameRestriction.TimeLimit)], "abc");
            Assert.StartsWith("Error\nabc is not a valid value", Assert.Single(shown));
            Assert.Null(((GameRestriction)grids[0].Rows[0].DataBoundItem).TimeLimit);
            var amount = grids[1].Rows[0].Cells[nameof(LimitsOnPokerSessionsGameRestriction.LossAmount)];
            // The amount is typed in the cell's own display format, with 50 turned into 150, so
            // the edit does not depend on how money is formatted; it is read back later as 150 in
            // its wallet.
            Driver.Type(amount, ((string)amount.FormattedValue).Replace("50", "150"));
            grids[1].Rows[0].Cells[nameof(LimitsOnPokerSessionsGameRestriction.LossPeriod)].Value = 3600000L;
            // The loss limit's row is removed as the Delete key removes the selected rows.
            grids[0].Rows[0].Selected = true;
            // ProcessDeleteKey is not public, so reflection calls it on the grid to remove the
            // selected rows as a real Delete key would.
            typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grids[0], new object[] { Keys.Delete });
            Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "Save").PerformClick();
            await UsersSession.Until(null, () => form.IsDisposed);

            // Without its loss limit Alice is no longer listed under that limit, but is by default: her limits on poker sessions are kept.
            await explorer.LoadReport();
            // The loss-limit filter is still set, and the row no longer has a loss limit.
            Assert.Empty(explorer.Rows);
            // Reopening the node starts with the default filter, so the row is listed again.
            explorer = await UsersSession.Open(server, node);
            alice = explorer.Rows.Cast<PlayersRestrictionsReport>().Single(row => row.Player.IdentifyName == alice.Player.IdentifyName);
            Assert.Equal("LimitsOnPokerSessions", alice.Limits);
            explorer.SetSelectedObjects(new[] { alice });
            node.DefaultAction.Call(new ActionArgs(explorer, false));
            form = await UsersSession.Opened<GameRestrictionsForm>();
            var limits = (LimitsOnPokerSessionsGameRestriction)Assert.Single(Grids(form)[1].Rows.Cast<DataGridViewRow>()).DataBoundItem;
            Assert.Equal((150m, "wallet-usd", 3600000L), (limits.LossAmount.Value.Value, limits.LossAmount.Value.WalletId.Value, limits.LossPeriod));
            // Escape closes the form with nothing saved.
            Driver.Type(Grids(form)[1].Rows[0].Cells[nameof(LimitsOnPokerSessionsGameRestriction.LossPeriod)], "1");
            // ProcessDialogKey is called by reflection with Escape on the grid, as pressing the
            // key would.
            typeof(Control).GetMethod("ProcessDialogKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Grids(form)[1], new object[] { Keys.Escape });
            await UsersSession.Until(null, () => form.IsDisposed);
            // A fresh load still returns the saved period, so the "1" typed before Escape was
            // never stored.
            limits = (LimitsOnPokerSessionsGameRestriction)(await new GameRestrictionsActionLogic(alice.Player, server, explorer, true).Load()).Single();
            Assert.Equal((true, 3600000L), (form.IsDisposed, limits.LossPeriod));
            await Assert.ThrowsAsync<InvalidOperationException>(() => new GameRestrictionsActionLogic(alice.Player, server, explorer, true).Save(new[] { limits }));
        });

        /// <summary>
        /// Orders by Top so the tests can index the grids by their place in the form.
        /// </summary>
        private static List<DataGridView> Grids(Form form) => Dialogs.Controls(form).OfType<DataGridView>().OrderBy(grid => grid.Top).ToList();

        /// <summary>
        /// The wizard first validates the folder's images and then imports them. With DeleteExisted
        /// set, the old pseudonyms are replaced, leaving only the names of the files without their
        /// extensions. A folder holding a non-image .png fails validation.
        /// </summary>
        [Fact]
        public async Task PseudonymsAreValidatedThenImportedReplacingTheOldOnes()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Players", "Pseudonyms");
            Assert.Equal(new[] { typeof(LoadPseudonymsAction) }, node.TreeActionTypes);
            var folder = Path.Combine(Path.GetTempPath(), "pseudonyms-" + Guid.NewGuid().ToString("N"));
            // The returned paths are not needed; the wizard reads the whole folder.
            UsersSession.Image(folder, "Bear.png", 208, ImageFormat.Png);
            UsersSession.Image(folder, "Lynx.jpg", 208, ImageFormat.Jpeg);

            var viewModel = new PseudonymsViewModel(new PseudonymsService(server)) { FolderPath = folder, FolderSelected = true };
            viewModel.Load();
            Assert.Equal("Validate", viewModel.OperationName);
            viewModel.SaveCommand.Execute(null);
            // The worker's completion runs on a pool thread here: it marks the verification complete before it turns to import.
            await UsersSession.Until(viewModel, () => viewModel.VerificationComplete && viewModel.OperationName == "Import");
            Assert.False(viewModel.HasError);
            Assert.Equal("Import", viewModel.OperationName);

            viewModel.DeleteExisted = true;
            viewModel.SaveCommand.Execute(null);
            await UsersSession.Until(viewModel, () => viewModel.ImportComplete);
            var explorer = await UsersSession.Open(server, node);
            Assert.Equal(new[] { "Bear", "Lynx" }, explorer.Rows.Cast<BLPseudonym>().Select(row => row.Pseudonym).OrderBy(name => name));

            // A .png file that is no image ends the validation with an error, and the wizard stays in validation.
            var textFolder = Path.Combine(Path.GetTempPath(), "pseudonyms-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(textFolder);
            File.WriteAllText(Path.Combine(textFolder, "Text.png"), "x");
            var failing = new PseudonymsViewModel(new PseudonymsService(server)) { FolderPath = textFolder, FolderSelected = true };
            failing.Load();
            failing.SaveCommand.Execute(null);
            // Waiting for either outcome keeps the wait from running out if validation fails.
            await UsersSession.Until(failing, () => failing.HasError || failing.VerificationComplete);
            Assert.True(failing.HasError);
            Assert.Equal("Validate", failing.OperationName);
        }

        /// <summary>
        /// Filters the pseudonyms to one row and calls the delete row action twice. The first
        /// question is answered No, which keeps the row; the second is answered Yes, which removes
        /// it. Clearing the filter then shows the one pseudonym left.
        /// </summary>
        [Fact]
        public void PseudonymsAreDeletedByTheRowActionOnceTheQuestionIsAnsweredYes() => UiThread.Run(async () =>
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Players", "Pseudonyms");
            var explorer = await UsersSession.Open(server, node);
            ((BLPseudonymsFilter)explorer.CurrentFilter).Pseudonym = "fo";
            await explorer.LoadReport();
            explorer.SetSelectedObjects(new[] { Assert.Single(explorer.Rows) });
            var delete = node.RowActions.OfType<DeletePseudonymsAction>().Single();

            var shown = Dialogs.Answer("No", "Yes");
            delete.Call(new ActionArgs(explorer, false));
            await explorer.LoadReport();
            explorer.SetSelectedObjects(new[] { Assert.Single(explorer.Rows) });
            delete.Call(new ActionArgs(explorer, false));
            // Reloads up to 100 times, because the deletion may not be finished when Call returns.
            for (var i = 0; i < 100 && explorer.Rows.Count > 0; i++)
            {
                await explorer.LoadReport();
            }

            Assert.Empty(explorer.Rows);
            // shown[1] is the second question, the one answered Yes.
            Assert.Contains("Do you want to delete 1 pseudonyms", shown[1]);
            ((BLPseudonymsFilter)explorer.CurrentFilter).Pseudonym = null;
            await explorer.LoadReport();
            Assert.Equal("Wolf", ((BLPseudonym)Assert.Single(explorer.Rows)).Pseudonym);
        });

        /// <summary>
        /// ValidateFile returns an empty string for a valid file and otherwise a message naming the
        /// file. The upper-case .PNG passes, so the extension check ignores case.
        /// </summary>
        [Fact]
        public void PseudonymFilesMustBe208SquarePngOrJpgImages()
        {
            var folder = Path.Combine(Path.GetTempPath(), "pseudonyms-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(string.Empty, PseudonymsService.ValidateFile(UsersSession.Image(folder, "Ok.PNG", 208, ImageFormat.Png)));
            Assert.Equal("'Big.png' wrong size", PseudonymsService.ValidateFile(UsersSession.Image(folder, "Big.png", 416, ImageFormat.Png)));
            Assert.Equal("'Gif.gif' wrong format", PseudonymsService.ValidateFile(UsersSession.Image(folder, "Gif.gif", 208, ImageFormat.Gif)));
            // The extension alone is not enough: a GIF named .png is refused by its format.
            Assert.Equal("'Fake.png' wrong format", PseudonymsService.ValidateFile(UsersSession.Image(folder, "Fake.png", 208, ImageFormat.Gif)));
            // A missing path yields the "not exist" message.
            Assert.Equal("'None.png' not exist", PseudonymsService.ValidateFile(Path.Combine(folder, "None.png")));
        }

        /// <summary>
        /// Opens the referred players of player-1's explorer and checks the single row: both
        /// players, the suspended status and each side's bonus. It also checks how the report's
        /// format provider writes a bonus as text.
        /// </summary>
        [Fact]
        public async Task ReferredPlayersOfTheExplorersPlayerShowTheirBonusesAndStatus()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(PlayerExplorer.NAME, "Player", "Referred players");
            var explorer = await UsersSession.Open(server, node, UsersSession.Explorer<PlayerExplorer>("player-1"));
            var referred = (BLReferredPlayer)Assert.Single(explorer.Rows);
            Assert.Equal("alice", referred.Player);
            Assert.Equal("carol", referred.ReferredPlayer.ToString());
            Assert.StartsWith("Suspended till ", referred.PlayerStatus.ToString());
            // The two cash bonuses of one wallet are one sum.
            Assert.Equal(15m, ((BLBonusReward)referred.ReferredBonus.Values.Single()).Amount.Value);
            Assert.Equal(20m, ((BLBonusReward)referred.ReferrerBonus.Values.Single()).Amount.Value);
            // The grid writes a money cell, and a sum of money, by the report's format provider.
            Assert.Equal("Cash bonus: " + 15m.ToString("N2") + " USD", string.Format(explorer.ReportData.FormatProvider, "{0}", referred.ReferredBonus));
        }

        /// <summary>
        /// Edits player-1's personal data by section and saves it. Changing a value clears that
        /// section's verified flag. The Verify command makes the server verify the stored data, and
        /// an unknown player gives a NOT_FOUND message.
        /// </summary>
        [Fact]
        public void PlayerPersonalDataIsEditedBySectionAndSavedAndVerified() => UiThread.Run(async () =>
        {
            var server = await UsersSession.Login();
            var explorer = UsersSession.Explorer<PlayerExplorer>("player-1");
            await explorer.OpenNode(server, UsersSession.Node(PlayerExplorer.NAME, "Player"));
            // The second ActionArgs argument is true here, unlike the row actions elsewhere in
            // these tests.
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(EditPlayerPersonalAction)).CheckActionState(new ActionArgs(explorer, true)));

            var viewModel = EditPlayerPersonalAction.CreateViewModel(UsersSession.Id("player-1"), server);
            await viewModel.Load();
            Assert.Equal("alice", viewModel.AccountInfoViewModel.Account);
            Assert.Equal("demo", viewModel.AccountInfoViewModel.FaceViewModel.SelectedKey);
            Assert.True(viewModel.ContactsViewModel.EmailViewModel.IsVerified);
            // The email has a mask and the name has none.
            Assert.Equal(("[^@\\s]+@[^@\\s]+", (string)null), (viewModel.ContactsViewModel.EmailViewModel.Mask, viewModel.PersonalInfoViewModel.NameMask));
            Assert.False(viewModel.PersonalInfoViewModel.SsnFeatureEnabled);

            // A changed email is no longer verified; an untouched phone keeps its flag.
            viewModel.ContactsViewModel.EmailViewModel.Value = "alice@new.example";
            Assert.False(viewModel.ContactsViewModel.EmailViewModel.IsVerified);
            viewModel.AddressInfoViewModel.City = "Leeds";
            Assert.False(viewModel.AddressInfoViewModel.IsVerified);
            // The stored SSN is asserted unchanged after the save, although the SSN feature is
            // off.
            viewModel.PersonalInfoViewModel.Birthday = null;
            Assert.True(await ReportsSession.Save(viewModel));

            var saved = (await new PlayerPersonalRepository(server).Get(UsersSession.Id("player-1"))).Value;
            Assert.Equal("alice@new.example", saved.Email);
            Assert.False(saved.EmailVerified);
            Assert.Equal("Leeds", saved.City);
            Assert.False(saved.AddressVerified);
            Assert.Null(saved.Birthday);
            Assert.Equal("123-45-6789", saved.Ssn);

            // The window's Verify button has the server verify the stored data that is filled in.
            var verify = EditPlayerPersonalAction.CreateViewModel(UsersSession.Id("player-1"), server);
            await verify.Load();
            verify.VerifyDataCommand.Execute(null);
            // Polls every 10 ms, at most 100 times, because the verification completes after the
            // command returns.
            for (var i = 0; i < 100 && !(await new PlayerPersonalRepository(server).Get(UsersSession.Id("player-1"))).Value.EmailVerified; i++)
            {
                await Task.Delay(10);
            }

            var verified = EditPlayerPersonalAction.CreateViewModel(UsersSession.Id("player-1"), server);
            await verified.Load();
            Assert.True(verified.ContactsViewModel.EmailViewModel.IsVerified);
            Assert.True(verified.ContactsViewModel.PhoneViewModel.IsVerified);
            Assert.True(verified.AddressInfoViewModel.IsVerified);
            Assert.True((await new PlayerPersonalRepository(server).Get(UsersSession.Id("player-1"))).Value.SsnVerified);

            var shown = Dialogs.Answer("OK");
            // An unknown player makes VerifyPlayer return false and show one message containing
            // NOT_FOUND.
            Assert.False(await new VerificationService(server).VerifyPlayer(UsersSession.Id("player-9"), false));
            Assert.Contains("NOT_FOUND", Assert.Single(shown));
        });

        /// <summary>
        /// Loads the registration settings bean into its view model and checks the current values.
        /// It shows a draft pack being refused for random avatars. It then saves a required phone,
        /// a longer minimum password and random avatars turned off, and reloads the bean to check
        /// them.
        /// </summary>
        [Fact]
        public async Task RegistrationSettingsAreEditedInTheirViewModelAndSavedBack()
        {
            var server = await UsersSession.Login();
            FeatureManager.Instance.AddFeature(FeatureKeys.AVATARS, new BLFeatureConfigItem("AVATARS", null), server);
            Assert.IsType<EditRegistrationSettingsAction>(Assert.Single(UsersSession.Node(ServerExplorer.NAME, "Players").TreeActions));
            var bean = EditRegistrationSettingsAction.CreateBean(server);
            await bean.Load();
            var viewModel = new RegistrationSettingsViewModel(bean);
            // The bean's OnLoad hands Init to WPF's dispatcher, which Mono lacks; the test runs it as the dispatcher does.
            typeof(RegistrationSettingsViewModel).GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(viewModel, new object[] { true });
            Assert.Equal(8, viewModel.MinPasswordLength);
            Assert.Equal(3, viewModel.AvatarPackList.Count);
            Assert.True(viewModel.SetRandomAvatar);
            Assert.Equal(UsersSession.Id("avatars-pack-winter"), Assert.Single(viewModel.AvatarPackIds));

            // A draft pack cannot give random avatars.
            viewModel.AvatarPackIds = new[] { UsersSession.Id("avatars-pack-spring") };
            // Choosing the draft Spring pack puts an error on AvatarPackIds, so the whole view
            // model fails validation.
            Assert.Equal("Spring are not published", Assert.Single(viewModel.GetErrors(nameof(viewModel.AvatarPackIds)).Cast<object>()).ToString());
            Assert.False(viewModel.Validate());

            viewModel.ProfileFieldViewModelList.OfType<PhoneFieldViewModel>().Single().RegistrationStatus = FieldStatus.Required;
            viewModel.MinPasswordLength = 12;
            // With random avatars off, the reloaded settings keep no avatar packs.
            viewModel.SetRandomAvatar = false;
            Assert.True(await ReportsSession.Save(viewModel));

            var again = EditRegistrationSettingsAction.CreateBean(server);
            await again.Load();
            Assert.Equal(12, again.RegistrationSettings.MinPasswdLength);
            Assert.Empty(again.RegistrationSettings.AvatarsPacks);
            // The required status is stored under the phone field's key as the status id
            // "field-status-required".
            Assert.Equal("field-status-required", again.RegistrationSettings.RegistrationFields["phone"].RegistrationStatus.Value);
        }
    }
}
