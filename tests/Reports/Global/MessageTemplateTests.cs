/*
 * Tests the message template pickers of three editors and the template editor they open, against a
 * game server channel registered for this class only. The tournament and payment system editors
 * fill their pickers with the server's templates by type. The template editor loads, validates and
 * saves through MessageTemplateNavigationService, and a picker built on that same service updates
 * its items and selection after a save. Registration settings expose the service's Open method as
 * their template editor delegate.
 */
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Float;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.Stubs.Server;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

using Xunit;

namespace Com.Torsatra.ServiceManager.Tests.Reports.Global
{
    /// <summary>
    /// The message templates the editors pick: their lists loaded from the server,
    /// and the template editor the pickers open, up to its window. A server stand-in of their own, as
    /// they keep templates.
    /// </summary>
    public class MessageTemplateTests
    {
        /// <summary>
        /// Channel key for this class's own server; Login connects there instead of to the shared
        /// sessions' server.
        /// </summary>
        private const string Url = "http://templates.test/";

        /// <summary>
        /// Registers the channel once, before any test's Login uses the address.
        /// </summary>
        static MessageTemplateTests()
        {
            ServerManager.Instance.SetChannel(Url, new GameServer());
        }

        private static Task<ServerConnect> Login() => ReportsSession.LoginAt(Url);

        /// <summary>
        /// Validates before saving, so a broken rule shows up as this assertion rather than as a
        /// false save result.
        /// </summary>
        private static Task<bool> Save(AsyncSaveViewModel viewModel)
        {
            Assert.True(viewModel.Validate());
            return ReportsSession.Save(viewModel);
        }

        /// <summary>
        /// A new tournament's notify picker lists the server's templates and preselects the first
        /// one; a chosen template is kept and shows again when the tournament is reopened for edit.
        /// </summary>
        [Fact]
        public async Task TournamentEditorOffersTheServersTemplatesAndKeepsTheChosenOne()
        {
            var server = await Login();
            // The feature is granted to this server before the tournament settings logic is built.
            FeatureManager.Instance.AddFeature(FeatureKeys.POKER_TOURNAMENTS, new BLFeatureConfigItem(nameof(FeatureKeys.POKER_TOURNAMENTS), null), server);
            await new PokerPayoutTableRepository(server).CreatePayoutTable(new BLFloatPayoutTable("Templates table", BLFloatPayoutTable.GetDefaultColumns(), null));
            var logic = new TournamentSettingActionLogic(server, TourneyTypes.Regular);

            var create = await logic.CreateViewModel(OperationType.Create, null, null);
            var notify = create.TournamentSettingGeneralViewModel.NotifyPlayersViewModel;
            var picker = notify.MessageTemplatesViewModel;
            Assert.Contains("Tournament results", picker.Items.Select(item => item.Value));
            Assert.Equal(picker.Items.First().Key, picker.SelectedKey);
            Assert.True(picker.CreateEnabled && picker.EditEnabled);

            var general = create.TournamentSettingGeneralViewModel;
            general.BuyInViewModel.BuyIn = 10m;
            // The command is run by hand, as a binding would run it after the buy-in is edited.
            general.BuyInViewModel.BuyInChangedCommand.Execute(null);
            general.GuaranteedPrizeViewModel.GuaranteedPrize = 1000m;
            notify.NotifyPlayers = true;
            picker.SelectedKey = new BLBaseGUID("email-template-tournament-results");
            // Fills in name and game with the tournaments tests' helper before saving.
            Tournaments.TournamentsTests.NameAndGame(create, "Templates");
            Assert.True(await Save(create));

            // Reopened for edit by the saved setting's Guid; its picker must hold the saved
            // template's key.
            var edit = await logic.CreateViewModel(OperationType.Edit, "Virgin", create.Setting.Guid);
            Assert.Equal("email-template-tournament-results", edit.TournamentSettingGeneralViewModel.NotifyPlayersViewModel.MessageTemplatesViewModel.SelectedKey.Value);
        }

        [Fact]
        public async Task PaymentSystemEditorOffersTheTemplatesOfEachTypeItSends()
        {
            var server = await Login();
            // The bean comes back through an out parameter, and its load reports by event, so a
            // TaskCompletionSource turns OnLoadCompleted into a result that can be awaited.
            new EditPaymentSystemSettingsActionLogic(new BLBaseGUID("payment-system-card"), server).CreateViewModel(out var bean);
            var loaded = new TaskCompletionSource<bool>();
            // TrySetResult tolerates the event firing more than once.
            bean.OnLoadCompleted += ok => loaded.TrySetResult(ok);
            bean.Load();
            Assert.True(await loaded.Task);

            var types = bean.EmailTemplateTypes;
            // Each email type the payment system sends has its own picker, keyed by type and
            // holding only that type's templates.
            Assert.Equal("Deposit approved", Assert.Single(bean.MessageTemplatesViewModels[types.PlayerDepositApproved].Items).Value);
            Assert.Equal("Deposit failed", Assert.Single(bean.MessageTemplatesViewModels[types.PlayerDepositFailed].Items).Value);
        }

        [Fact]
        public async Task TemplateEditorLoadsAndKeepsATemplateAndThePickerShowsIt()
        {
            var server = await Login();
            var type = SessionDataCache.Instance[server].Constants.EmailTemplateTypes.PlayerDepositApproved;
            var repository = new MessageTemplateRepository(server);
            var service = new MessageTemplateNavigationService(server, type);
            // The picker is built on the same service that the editors come from, so a save
            // through the service can update it.
            var picker = new MessageTemplatesViewModel(service) { Items = ComboUtils.GetGuidItemViewModels((await repository.GetTemplateItems(type)).Value) };

            // An edit: the picker's item takes the new name.
            var editor = service.CreateViewModel(new BLBaseGUID("email-template-deposit-approved"));
            await editor.Load();
            Assert.Equal("Your deposit is approved", editor.Subject);
            editor.Name = "Deposit done";
            editor.Text = "Dear {login}, {amount} is yours.";
            Assert.True(await Save(editor));
            // The picker's single item carries the new name without being reloaded from the
            // repository.
            Assert.Equal("Deposit done", Assert.Single(picker.Items).Value);
            // Reading the template back through the repository confirms the text was stored, not
            // only shown.
            Assert.Equal("Dear {login}, {amount} is yours.", (await repository.Get(new BLBaseGUID("email-template-deposit-approved"))).Value.Text);

            // A new template needs a name; once kept it is of the service's type, and the picker chooses it.
            var created = service.CreateViewModel(null);
            await created.Load();
            // Executing save with an empty name runs validation, which leaves the model invalid.
            created.SaveCommand.Execute(null);
            Assert.False(created.IsValid);
            created.Name = "Deposit approved (short)";
            Assert.True(await Save(created));
            Assert.Equal("Deposit approved (short)", picker.SelectedItem.Value);
            // The new key is among the server's templates of this type, which shows that its type
            // came from the service.
            Assert.Contains(picker.SelectedKey, (await repository.GetTemplateItems(type)).Value.Select(item => item.Guid));

            // An id the server does not know makes Load throw TorsatraException.
            await Assert.ThrowsAsync<TorsatraException>(() => service.CreateViewModel(new BLBaseGUID("email-template-none")).Load());
        }

        [Fact]
        public async Task RegistrationSettingsTemplateButtonsOpenTheTemplateEditor()
        {
            var server = await Login();
            // The Players node offers exactly one tree action, and it is the registration settings
            // editor.
            Assert.IsType<EditRegistrationSettingsAction>(Assert.Single(Users.UsersSession.Node(ServerExplorer.NAME, "Players").TreeActions));
            var bean = EditRegistrationSettingsAction.CreateBean(server);

            // TemplateEditor is a delegate; its Target and Method show that it is the service's
            // Open.
            var service = Assert.IsType<MessageTemplateNavigationService>(bean.TemplateEditor.Target);
            Assert.Equal(nameof(MessageTemplateNavigationService.Open), bean.TemplateEditor.Method.Name);
            // The editor is opened for the template id held in the loaded options.
            var editor = service.CreateViewModel(bean.Options.PlayerEmailConfirmationNewPlayerTemplateId);
            await editor.Load();
            Assert.Equal("Confirm e-mail (new player)", editor.Name);
        }
    }
}
