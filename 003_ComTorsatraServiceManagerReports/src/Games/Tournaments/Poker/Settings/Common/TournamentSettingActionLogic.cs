/*
 * Builds, loads and shows the editor window of a poker tournament or Sit'n'Go setting. Each public
 * entry point maps to an operation type and calls Show, which awaits CreateViewModel and then
 * opens a SitNGoSettingWindow or a TournamentSettingWindow, chosen by the tourney type given at
 * construction. CreateViewModel either reads the setting through TournamentSettingRepository or
 * makes a new one. It wraps the setting in a bean whose saver writes back through that same
 * repository, and fills the view model with the payout tables, bounty jackpots, comp points
 * settings and message templates the editor picks from. The general and schedule parts of one
 * editor share a single Messenger created for that editor.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.GUI.EditTextDialog;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule.Timeline;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Common.NotifyPlayers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Addon;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.BuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Entries;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.DealMaking;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.GuaranteedPrize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Knockout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistration;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.LateRegistrationProtection;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.MoveBuyIn;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Password;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.PauseOnFinalTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Prize;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Rebuys;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.Shootout;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.General.TimeLimited;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View.Schedule.Notification;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Templates.TemplatesList;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// Opens the editor of a poker tournament (or Sit'n'Go) setting: loads the setting and what the
    /// editor offers, and saves the setting back to the server.
    /// </summary>
    internal class TournamentSettingActionLogic : ITournamentSettingActionLogic
    {
        /// <summary>
        /// The connection every repository, service and session context in this class is built on.
        /// </summary>
        private readonly IServer server;
        /// <summary>
        /// Decides the kind of a new setting and the window Show opens; a setting loaded by id
        /// keeps its own stored kind inside the view model.
        /// </summary>
        private readonly TourneyTypes tourneyType;

        /// <summary>
        /// One instance can open any number of editors, as it holds no state for any single editor.
        /// </summary>
        public TournamentSettingActionLogic(IServer server, TourneyTypes tourneyType)
        {
            this.server = server;
            this.tourneyType = tourneyType;
        }

        public void Create()
        {
            // No id means CreateViewModel builds a new BLTournamentSetting of this instance's
            // tourney type and fills in its defaults.
            Show(OperationType.Create, null, null);
        }

        /// <summary>
        /// The status given is handed on to the bean, where the editor reads it; the id must name a
        /// stored setting, or Show reports the failure.
        /// </summary>
        public void Edit(TournamentType tournamentType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
        {
            Show(OperationType.Edit, tournamentSettingStatus, tournamentSettingId);
        }

        public void View(TournamentType tournamentType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
        {
            Show(OperationType.View, tournamentSettingStatus, tournamentSettingId);
        }

        /// <summary>
        /// Opens a copy of the setting, which is saved as a new one.
        /// </summary>
        public void Clone(BLBaseGUID tournamentSettingId)
        {
            // A clone passes no status, so the bean's TournamentSettingStatus stays null.
            Show(OperationType.Clone, null, tournamentSettingId);
        }

        /// <summary>
        /// Open passes no status either; editable only chooses Edit over View.
        /// </summary>
        public void Open(BLBaseGUID tournamentSettingId, bool editable)
        {
            Show(editable ? OperationType.Edit : OperationType.View, null, tournamentSettingId);
        }

        /// <summary>
        /// The editor's view model, loaded: a new setting with its defaults, or the stored one
        /// (without its id, status and series for a clone).
        /// </summary>
        public async Task<TournamentSettingViewModel> CreateViewModel(OperationType operationType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
        {
            var repository = new TournamentSettingRepository(server);
            // Without an id a fresh setting of the configured kind is built; with one, the Value
            // of the repository result is used, and it may be null when the id is unknown.
            var setting = tournamentSettingId == null
                ? new BLTournamentSetting(tourneyType, server)
                : (await repository.Get(tournamentSettingId)).Value;
            // Only a loaded setting can be null here, because a new one always exists; the
            // exception reaches Show, which reports it.
            if (setting == null)
            {
                throw new General.TorsatraException($"The tournament setting {tournamentSettingId} is not found");
            }

            // With the id, status and series cleared, the copy carries nothing that ties it to the
            // original setting.
            if (operationType == OperationType.Clone)
            {
                setting.Guid = null;
                setting.Status = null;
                setting.SeriesId = null;
            }

            // The last argument tells whether the setting belongs to a series, and it is computed
            // after the clone reset, so a clone always passes false. The saver casts the edited
            // object back to BLTournamentSetting, so any other type fails with an
            // InvalidCastException.
            var bean = new TournamentSettingsBean(server, operationType, setting.TourneyType, setting.SeriesId != null)
            {
                TournamentSettingStatus = tournamentSettingStatus,
                TournamentSetting = setting,
                Saver = edited => repository.Save((BLTournamentSetting)edited)
            };
            // A single features lookup decides both whether bounty jackpots are loaded and whether
            // comp points are enabled.
            var features = new FeaturesService(server);
            var messenger = new Messenger();
            // The kind is read from the setting itself. A Sit'n'Go gets the caption "Sit'n'Go" and
            // no schedule view model; any other kind gets "tournament" and a schedule that shares
            // the general part's messenger.
            var isSitAndGo = setting.TourneyType == TourneyTypes.SitAndGo;
            var viewModel = new TournamentSettingViewModel(CreateGeneralViewModel(messenger), bean, isSitAndGo ? "Sit'n'Go" : "tournament",
                isSitAndGo ? null : CreateScheduleViewModel(messenger));

            // The calls run in a fixed order: Load first, then the lists to pick from, then the
            // setting itself, and last either the defaults for a new setting or the stored values
            // through Init.
            viewModel.Load();
            // These loads are awaited one after another, so the editor waits for the sum of their
            // times.
            var payoutTables = await new TournamentPayoutTableItemsService(server).LoadTournamentPayoutTableItems();
            // Bounty jackpots are requested only with the BOUNTY_JACKPOT feature. When the feature
            // is off or the list fails to load, the editor gets an empty array instead.
            var bountyJackpots = features.HasFeature(FeatureKeys.BOUNTY_JACKPOT) ? await new Casino.Settings.Games.JackpotInfo.JackpotRepository(server).GetBountyJackpotItems() : null;
            viewModel.SetData(new TournamentSettingData
            {
                PayoutTables = payoutTables,
                BountyJackpots = bountyJackpots != null && bountyJackpots.IsLoaded ? bountyJackpots.Objects : new BountyJackpotItem[0],
                CompPointsSettings = new BLCompPointsSettings(features.HasFeature(FeatureKeys.COMP_POINTS)),
                EmailTemplates = (await new Global.Tools.Templates.MessageTemplateRepository(server).GetTemplateItems(null)).Value
            });
            viewModel.SetTournamentSetting(setting);
            // Only Create fills in defaults; Edit, View and Clone all show the values of the
            // loaded setting.
            if (operationType == OperationType.Create)
            {
                viewModel.SetDefault();
            }
            else
            {
                viewModel.Init(setting);
            }

            return viewModel;
        }

        /// <summary>
        /// Every section gets the same messenger, so each hears the messages the others send,
        /// including those heading to the schedule part. The buy-in section owns the late
        /// registration, add-on and entry sections, and it takes its number formats from the
        /// server's session.
        /// </summary>
        private TournamentSettingGeneralViewModel CreateGeneralViewModel(IMessenger messenger)
        {
            var context = new SessionContext(server);
            // The constructor takes the sections by position, so the order of these arguments must
            // match its parameter list.
            return new TournamentSettingGeneralViewModel(
                new BuyInViewModel(messenger, context.ServerFormatProvider)
                {
                    LateRegistrationViewModel = new LateRegistrationViewModel(messenger),
                    LateRegistrationProtectionViewModel = new LateRegistrationProtectionViewModel(messenger),
                    AddonViewModel = new AddonViewModel(messenger),
                    ReEntryViewModel = new ReEntryViewModel(messenger),
                    MultiEntryViewModel = new MultiEntryViewModel(messenger)
                },
                new PrizeViewModel(messenger, new PokerPayoutTableNavigationService(server)),
                new NotifyPlayersViewModel(new MessageTemplateNavigationService(server)),
                new RebuysViewModel(messenger),
                new GuaranteedPrizeViewModel(messenger),
                new SingleKnockoutViewModel(messenger),
                new MultipleKnockoutViewModel(messenger),
                new BountyViewModel(messenger, new BountyJackpotService(server)),
                new MoveBuyInViewModel(messenger),
                new PauseOnFinalTableViewModel(new EditTextDialogService()),
                new PasswordViewModel(messenger, new PasswordService("000000")),
                new ShootoutViewModel(messenger),
                new TimeLimitedViewModel(messenger),
                new DealMakingViewModel(messenger));
        }

        /// <summary>
        /// The schedule tab of a regular tournament, told of the general part's changes by the same
        /// messenger.
        /// </summary>
        private TournamentScheduleViewModel CreateScheduleViewModel(IMessenger messenger)
        {
            // Time zones come from the session data, and the notify participants part looks up
            // message templates on the same server.
            return new TournamentScheduleViewModel(messenger, new SessionContext(server).SessionData.TimeZoneIds, new ScheduleTimelineRepository(server),
                server, new NotifyParticipantsViewModel(new MessageTemplateNavigationService(server)));
        }

        /// <summary>
        /// Async void: a failure is shown here, as nothing awaits it.
        /// </summary>
        private async void Show(OperationType operationType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
        {
            try
            {
                var viewModel = await CreateViewModel(operationType, tournamentSettingStatus, tournamentSettingId);
                // The window kind follows the tourney type given to this instance, not the kind of
                // the loaded setting.
                System.Windows.Window window = tourneyType == TourneyTypes.SitAndGo
                    ? (System.Windows.Window)new SitNGoSettingWindow(viewModel)
                    : new TournamentSettingWindow(viewModel);
                window.Show();
            }
            catch (Exception e)
            {
                // Any failure while loading, a missing setting included, is reported here, and no
                // window opens.
                MessageHelper.ProcessError(e);
            }
        }
    }

    /// <summary>
    /// Opens a poker tournament setting from its row: for editing when the admin may and the setting
    /// still can be, otherwise for viewing.
    /// </summary>
    internal class OpenTournamentSettingActionLogic : BaseOpenTournamentSettingActionLogic
    {
        private readonly TourneyTypes tourneyType;

        /// <summary>
        /// The base receives the edit and view permission names; tourneyType is kept for
        /// CreateActionLogic.
        /// </summary>
        public OpenTournamentSettingActionLogic(IServer server, TourneyTypes tourneyType)
            : base(server, "Edit tournament setting", "View tournament setting")
        {
            this.tourneyType = tourneyType;
        }

        /// <summary>
        /// Builds a new action logic on each call, of the same tourney type as this instance.
        /// </summary>
        protected override ITournamentSettingActionLogic CreateActionLogic()
        {
            return new TournamentSettingActionLogic(server, tourneyType);
        }
    }
}
