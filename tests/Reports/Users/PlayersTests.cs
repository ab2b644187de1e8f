using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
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
using Com.Torsatra.ServiceManager.Utils;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.BonusReward;
using Com.Torsatra.ServiceManager.ReportsBase.Nodes;
using Com.Torsatra.ServiceManager.Tests.Forms;

using DevExpress.Mvvm;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Users
{
    public class PlayersTests
    {
        [Fact]
        public async Task SuspicionSettingsAreShownAndSavedAsTheEditActionDoes()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Fraud control", "Suspicion settings");
            Assert.IsType<EditSuspicionSettingsAction>(node.DefaultAction);
            var explorer = await UsersSession.Open(server, node);
            var row = (BLSuspicionSettings)Assert.Single(explorer.Rows);
            Assert.True(row.CheckUserInBlackList);
            Assert.Equal(10.5m, row.MaxRatio);
            explorer.SetSelectedObjects(explorer.Rows);
            Assert.Equal(ActionState.Normal, node.DefaultAction.CheckActionState(new ActionArgs(explorer, false)));

            // The action logic's load and save calls, with the form's edits in between.
            var loaded = await Call(MethodIdCM.GET_SUSPICION_SETTINGS, server, new object[0], typeof(BLSuspicionSettingsEditable));
            var settings = loaded.Objects.GetFirstElement<BLSuspicionSettingsEditable>();
            settings.CheckUserPresInBlackList = false;
            settings.MaxRatio = 3.25m;
            Assert.True((await Call(MethodIdCM.SET_SUSPICION_SETTINGS, server, new object[] { settings.CreateTransport() }, typeof(BLSuspicionSettings))).IsLoaded);

            await explorer.LoadReport();
            row = (BLSuspicionSettings)Assert.Single(explorer.Rows);
            Assert.False(row.CheckUserInBlackList);
            Assert.Equal(3.25m, row.MaxRatio);
        }

        private static Task<AsyncCallEventArgs> Call(MethodId method, IServer server, object[] args, Type type)
        {
            var done = new TaskCompletionSource<AsyncCallEventArgs>();
            SimplifiedServiceCall.AsyncCall(method, server, args, type, (sender, e) => done.TrySetResult(e));
            return done.Task;
        }

        [Fact]
        public async Task IovationSettingsAreLoadedIntoTheEditorAndSavedBack()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Fraud control", "Iovation settings");
            var explorer = await UsersSession.Open(server, node);
            var settings = (BLIovationSettings)Assert.Single(explorer.Rows);
            var viewModel = new IovationSettingsViewModel(settings, new IovationSettingsService(server, explorer));
            viewModel.Load();
            Assert.Equal("default", viewModel.BusinessRule);
            Assert.Equal(2, viewModel.PossibleDenialItems.Count);
            // 5400000 ms of caching are shown as 90 minutes.
            Assert.Equal(90, viewModel.CachingSettingsList.First().CacheTime);
            Assert.Equal("is not specified", viewModel.CertificateCaption);

            viewModel.Enabled = true;
            viewModel.CachingSettingsList.First().CacheTime = 15;
            var reloaded = NextReload(explorer);
            Assert.True(await ReportsSession.Save(viewModel));
            await reloaded;

            settings = (BLIovationSettings)Assert.Single(explorer.Rows);
            Assert.True(settings.CheckEnabled);
            Assert.Equal(TimeSpan.FromMinutes(15), settings.CachingSettings.First().Expiration);
            Assert.False(settings.CertificateIsSpecified);
        }

        private static Task NextReload(BLControllerBase explorer)
        {
            var reloaded = new TaskCompletionSource<bool>();
            explorer.ReportChanged += (sender, e) => reloaded.TrySetResult(true);
            return reloaded.Task;
        }

        [Fact]
        public void PlayersLimitsAreFilteredAndEditedInTheirFormOnlyForEnabledPlayers() => UsersSession.OnUiThread(async () =>
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Players", "Players' limits");
            var explorer = await UsersSession.Open(server, node);
            Assert.Equal(2, explorer.Rows.Count);

            var filter = (PlayersRestrictionsFilter)explorer.CurrentFilter;
            filter.Login.Value = "bob";
            await explorer.LoadReport();
            explorer.SetSelectedObjects(explorer.Rows);
            Assert.Equal(ActionState.Disabled, node.DefaultAction.CheckActionState(new ActionArgs(explorer, false)));
            filter.LimitType.Select(new object[] { UsersSession.Id("restriction-type-loss") });
            filter.Login.Value = "ALI";
            await explorer.LoadReport();
            var alice = (PlayersRestrictionsReport)Assert.Single(explorer.Rows);
            Assert.Equal("Loss limit, LimitsOnPokerSessions", alice.Limits);

            // The form shows both kinds of limits.
            explorer.SetSelectedObjects(new[] { alice });
            node.DefaultAction.Call(new ActionArgs(explorer, false));
            var form = await UsersSession.Opened<GameRestrictionsForm>();
            var grids = Dialogs.Controls(form).OfType<DataGridView>().OrderBy(grid => grid.Top).ToList();
            Assert.Equal(100m, ((GameRestriction)grids[0].Rows[0].DataBoundItem).ChipsLimit.Value.Value);
            Assert.True((bool)grids[1].Rows[0].Cells[nameof(LimitsOnPokerSessionsGameRestriction.Cooldown)].Value);
            grids[1].Rows[0].Cells[nameof(LimitsOnPokerSessionsGameRestriction.LossPeriod)].Value = 3600000L;
            // The loss limit's row is removed as the Delete key removes the selected rows.
            grids[0].Rows[0].Selected = true;
            typeof(DataGridView).GetMethod("ProcessDeleteKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grids[0], new object[] { Keys.Delete });
            Dialogs.Controls(form).OfType<Button>().Single(button => button.Text == "Save").PerformClick();
            await UsersSession.Until(null, () => form.IsDisposed);

            // Without its loss limit Alice is no longer listed under that limit.
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);
            var restrictions = await new GameRestrictionsActionLogic(alice.Player, server, explorer, false).Load();
            Assert.Equal(3600000L, Assert.IsType<LimitsOnPokerSessionsGameRestriction>(Assert.Single(restrictions)).LossPeriod);
            await Assert.ThrowsAsync<InvalidOperationException>(() => new GameRestrictionsActionLogic(alice.Player, server, explorer, true).Save(restrictions));
        });

        [Fact]
        public async Task PseudonymsAreValidatedThenImportedReplacingTheOldOnesAndDeleted()
        {
            var server = await UsersSession.Login();
            var node = UsersSession.Node(ServerExplorer.NAME, "Players", "Pseudonyms");
            Assert.Equal(new[] { typeof(LoadPseudonymsAction) }, node.TreeActionTypes);
            var folder = Path.Combine(Path.GetTempPath(), "pseudonyms-" + Guid.NewGuid().ToString("N"));
            UsersSession.Image(folder, "Bear.png", 208, ImageFormat.Png);
            UsersSession.Image(folder, "Lynx.jpg", 208, ImageFormat.Jpeg);

            var viewModel = new PseudonymsViewModel(new PseudonymsService(server)) { FolderPath = folder, FolderSelected = true };
            viewModel.Load();
            Assert.Equal("Validate", viewModel.OperationName);
            viewModel.SaveCommand.Execute(null);
            await UsersSession.Until(viewModel, () => viewModel.VerificationComplete);
            Assert.False(viewModel.HasError);
            Assert.Equal("Import", viewModel.OperationName);

            viewModel.DeleteExisted = true;
            viewModel.SaveCommand.Execute(null);
            await UsersSession.Until(viewModel, () => viewModel.ImportComplete);
            var explorer = await UsersSession.Open(server, node);
            Assert.Equal(new[] { "Bear", "Lynx" }, explorer.Rows.Cast<BLPseudonym>().Select(row => row.Pseudonym).OrderBy(name => name));

            ((BLPseudonymsFilter)explorer.CurrentFilter).Pseudonym = "bea";
            await explorer.LoadReport();
            var bear = (BLPseudonym)Assert.Single(explorer.Rows);
            Assert.True((await new PseudonymsRepository(server).DeletePseudonyms(new[] { bear.Guid.GetBase() })).IsLoaded);
            await explorer.LoadReport();
            Assert.Empty(explorer.Rows);
        }

        [Fact]
        public void PseudonymFilesMustBe208SquarePngOrJpgImages()
        {
            var folder = Path.Combine(Path.GetTempPath(), "pseudonyms-" + Guid.NewGuid().ToString("N"));
            Assert.Equal(string.Empty, PseudonymsService.ValidateFile(UsersSession.Image(folder, "Ok.PNG", 208, ImageFormat.Png)));
            Assert.Equal("'Big.png' wrong size", PseudonymsService.ValidateFile(UsersSession.Image(folder, "Big.png", 416, ImageFormat.Png)));
            Assert.Equal("'Gif.gif' wrong format", PseudonymsService.ValidateFile(UsersSession.Image(folder, "Gif.gif", 208, ImageFormat.Gif)));
            // The extension alone is not enough: a GIF named .png is refused by its format.
            Assert.Equal("'Fake.png' wrong format", PseudonymsService.ValidateFile(UsersSession.Image(folder, "Fake.png", 208, ImageFormat.Gif)));
            Assert.Equal("'None.png' not exist", PseudonymsService.ValidateFile(Path.Combine(folder, "None.png")));
        }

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
        }

        [Fact]
        public void PlayerPersonalDataIsEditedBySectionAndSavedAndVerified() => UsersSession.OnUiThread(async () =>
        {
            var server = await UsersSession.Login();
            var explorer = UsersSession.Explorer<PlayerExplorer>("player-1");
            await explorer.OpenNode(server, UsersSession.Node(PlayerExplorer.NAME, "Player"));
            Assert.Equal(ActionState.Normal, ActionManager.Instance.GetAction(typeof(EditPlayerPersonalAction)).CheckActionState(new ActionArgs(explorer, true)));

            var viewModel = EditPlayerPersonalAction.CreateViewModel(UsersSession.Id("player-1"), server);
            await viewModel.Load();
            Assert.Equal("alice", viewModel.AccountInfoViewModel.Account);
            Assert.Equal("demo", viewModel.AccountInfoViewModel.FaceViewModel.SelectedKey);
            Assert.True(viewModel.ContactsViewModel.EmailViewModel.IsVerified);
            Assert.Equal(("[^@\\s]+@[^@\\s]+", (string)null), (viewModel.ContactsViewModel.EmailViewModel.Mask, viewModel.PersonalInfoViewModel.NameMask));
            Assert.False(viewModel.PersonalInfoViewModel.SsnFeatureEnabled);

            // A changed email is no longer verified; an untouched phone keeps its flag.
            viewModel.ContactsViewModel.EmailViewModel.Value = "alice@new.example";
            Assert.False(viewModel.ContactsViewModel.EmailViewModel.IsVerified);
            viewModel.AddressInfoViewModel.City = "Leeds";
            Assert.False(viewModel.AddressInfoViewModel.IsVerified);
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
            Assert.False(await new VerificationService(server).VerifyPlayer(UsersSession.Id("player-9"), false));
            Assert.Contains("NOT_FOUND", Assert.Single(shown));
        });

        [Fact]
        public async Task RegistrationSettingsAreLoadedWithTheirPacksAndSavedBack()
        {
            var server = await UsersSession.Login();
            Assert.IsType<EditRegistrationSettingsAction>(Assert.Single(UsersSession.Node(ServerExplorer.NAME, "Players").TreeActions));
            var bean = new RegistrationSettingsBean(server);
            bool? loaded = null;
            bean.OnLoad += isLoaded => loaded = isLoaded;
            await bean.Load();
            Assert.True(loaded);
            var settings = bean.RegistrationSettings;
            Assert.Equal("Winter", Assert.Single(settings.AvatarsPacks).Name);
            Assert.Equal(3, bean.AvatarPacks.Count);

            // The email and phone fields get their own view models; the phone field announces its changes.
            var messenger = new Messenger();
            var changes = 0;
            messenger.Register<PhoneFieldStatusChangedMessage>(this, message => changes++);
            var fields = new ProfileFieldViewModelFactory(bean).Create(settings.RegistrationFields, messenger).ToList();
            var email = Assert.IsType<EmailFieldViewModel>(fields.Single(field => field.Name == "email"));
            Assert.Equal(FieldStatus.NotEditable, email.ProfileStatus);
            var phone = Assert.IsType<PhoneFieldViewModel>(fields.Single(field => field.Name == "phone"));
            phone.RegistrationStatus = FieldStatus.Required;
            Assert.Equal(1, changes);

            settings.RegistrationFields["phone"].RegistrationStatus = phone.RegistrationStatusId;
            settings.MinPasswdLength = 12;
            settings.AvatarsPacks = null;
            var sms = new EditSmsMessageViewModel(bean.Languages, bean.Options.DefaultLanguageCode, settings.SmsMessagesForExistingPlayers, false);
            sms.Messages.Items.First().Text = "Code {code}";
            settings.SmsMessagesForExistingPlayers = sms.Messages.GetMessages();
            bool? saved = null;
            bean.OnSave += isSaved => saved = isSaved;
            bean.Save();
            await UsersSession.Until(sms, () => saved.HasValue);
            Assert.True(saved);

            var again = new RegistrationSettingsBean(server);
            await again.Load();
            Assert.Equal(12, again.RegistrationSettings.MinPasswdLength);
            Assert.Empty(again.RegistrationSettings.AvatarsPacks);
            Assert.Equal("field-status-required", again.RegistrationSettings.RegistrationFields["phone"].RegistrationStatus.Value);
            Assert.Equal("Code {code}", Assert.Single(again.RegistrationSettings.SmsMessagesForExistingPlayers).Text);
        }
    }
}
