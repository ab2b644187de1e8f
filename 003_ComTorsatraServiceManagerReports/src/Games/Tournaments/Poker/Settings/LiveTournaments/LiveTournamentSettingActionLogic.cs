/*
 * Builds, loads and shows the editor window of a live tournament setting. The entry points map to
 * an operation type and call Show, which awaits CreateViewModel and opens a
 * LiveTournamentSettingWindow. CreateViewModel reads or creates the setting, accepts only the Live
 * kind, and builds a bean from the session data and licensed features. The bean's saver writes the
 * very setting instance the view model works on back through the repository. Whenever another
 * wallet is picked, the bean's game list is rebuilt through GetGames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.GameFilterItem;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Common.Tags;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments
{
    /// <summary>
    /// Opens the editor of a live (offline) tournament setting to create, edit, clone or view it:
    /// loads the setting and what the editor offers, and saves the setting back to the server.
    /// </summary>
    internal class LiveTournamentSettingActionLogic : ITournamentSettingActionLogic
    {
        /// <summary>
        /// The connection for the repositories and session contexts; the instance keeps no state
        /// for any single editor.
        /// </summary>
        private readonly IServer server;

        public LiveTournamentSettingActionLogic(IServer server)
        {
            this.server = server;
        }

        public void Create()
        {
            // No id means a new setting of the Live kind that receives its defaults.
            Show(OperationType.Create, null, null);
        }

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
            Show(OperationType.Clone, null, tournamentSettingId);
        }

        public void Open(BLBaseGUID tournamentSettingId, bool editable)
        {
            // The status is not known here, so it stays null in the bean.
            Show(editable ? OperationType.Edit : OperationType.View, null, tournamentSettingId);
        }

        /// <summary>
        /// The editor's view model, loaded: a new live tournament with its defaults, or the stored one
        /// (without its id and status for a clone).
        /// </summary>
        public async Task<LiveTournamentSettingViewModel> CreateViewModel(OperationType operationType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
        {
            var repository = new TournamentSettingRepository(server);
            // A new setting is always of the Live kind; only a loaded one can fail the check
            // below.
            var setting = tournamentSettingId == null
                ? new BLTournamentSetting(TourneyTypes.Live, server)
                : (await repository.Get(tournamentSettingId)).Value;
            // Value may be null when the id is unknown; Show reports the exception.
            if (setting == null)
            {
                throw new TorsatraException($"The tournament setting {tournamentSettingId} is not found");
            }

            // Settings of any other kind are refused, so an id taken from another list cannot open
            // in this editor.
            if (setting.TourneyType != TourneyTypes.Live)
            {
                throw new TorsatraException($"The tournament setting {tournamentSettingId} is not a live tournament");
            }

            // Only the id and status are cleared; the series and all other values stay in the
            // copy.
            if (operationType == OperationType.Clone)
            {
                setting.Guid = null;
                setting.Status = null;
            }

            var bean = CreateBean(operationType, tournamentSettingStatus, setting);
            // The saver takes no argument and saves the captured setting, the same object
            // SetTournamentSetting receives below.
            bean.Saver = () => repository.Save(setting);
            var context = new SessionContext(server);
            var viewModel = new LiveTournamentSettingViewModel(new Messenger(), context.ServerFormatProvider, bean);
            // Load runs before the setting is applied, and the defaults or stored values come
            // after that.
            viewModel.Load();
            viewModel.SetTournamentSetting(setting);
            if (operationType == OperationType.Create)
            {
                viewModel.SetDefault();
            }
            else
            {
                // Edit, View and Clone show the loaded values; Init takes no argument because the
                // setting has already been applied.
                viewModel.Init();
            }

            // The tags in use are offered with the tags feature only.
            var tags = bean.TagsFeatureEnabled ? (await new UsedTagsRepository(server).GetUsedTags()).Value : null;
            // A null Value, or the tags feature being off, gives the editor an empty tag list.
            viewModel.SetData(tags ?? new string[0]);
            return viewModel;
        }

        /// <summary>
        /// Gathers what the editor picks from: games, game and break types, password types,
        /// wallets, languages, time zones and feature flags. Pocket wallet categories include
        /// tournament money only with the SATELLITES feature.
        /// </summary>
        private LiveTournamentSettingBean CreateBean(OperationType operationType, string tournamentSettingStatus, BLBaseTournamentSetting setting)
        {
            var context = new SessionContext(server);
            var sessionData = context.SessionData;
            var wallets = sessionData.GetWalletTypes(WalletAttributes.Games);
            var features = new FeaturesService(server);
            // The preselected wallet is the session's default wallet, falling back to the first
            // key of the games wallets, and the pocket type always starts as cash. The once
            // schedule is the setting's own when it is a BLOnceSchedule, and a new one otherwise.
            var bean = new LiveTournamentSettingBean
            {
                OperationType = operationType,
                TournamentSettingStatus = tournamentSettingStatus,
                WebDocPageUrl = context.WebDocPageUrl,
                Games = sessionData.GamesConfig.GamesDictionary,
                ClubGameTypes = context.Constants.ClubGameTypes,
                PasswordTypes = context.Constants.PasswordTypes,
                TournamentBreakTypes = context.Constants.TournamentBreakTypes,
                PocketWalletCategories = PocketWalletCategories.Create(wallets.Values, context.ServerFormatProvider, features.HasFeature(FeatureKeys.SATELLITES)),
                SelectedWalletId = sessionData.Options?.DefaultWalletId ?? wallets.Keys.FirstOrDefault(),
                SelectedPocketType = PocketType.Cash,
                Languages = sessionData.Languages,
                DefaultLanguageCode = sessionData.Options?.DefaultLanguageCode,
                TimeZoneIds = sessionData.TimeZoneIds,
                TagsFeatureEnabled = features.HasFeature(FeatureKeys.TAGS),
                OnceSchedule = setting.Schedule as BLOnceSchedule ?? new BLOnceSchedule(server)
            };
            // Each wallet change replaces the bean's games with those of the new wallet, computed
            // from the full game dictionary kept in bean.Games.
            bean.WalletChanged = (pocketWallet, gameName) => bean.SetGames(GetGames(bean.Games, pocketWallet));
            return bean;
        }

        /// <summary>
        /// The games played in the wallet, by name with their captions.
        /// </summary>
        public static GamesSingleSelector GetGames(IDictionary<string, BLBaseGame> games, PocketWallet pocketWallet)
        {
            // Keeps the games whose Wallet equals the pocket wallet's Wallet by object.Equals,
            // sorts them by caption and pairs each name with its caption. With a null pocket
            // wallet, only games whose Wallet is null match. For example, game A with caption
            // "Omaha" and game B with caption "Hold'em", both in the wallet, come out as B then A.
            return new GamesSingleSelector(games.Values
                .Where(game => Equals(game.Wallet, pocketWallet?.Wallet))
                .OrderBy(game => game.Caption)
                .Select(game => new KeyValuePair<string, string>(game.Name, game.Caption)));
        }

        /// <summary>
        /// Async void: a failure is shown here, as nothing awaits it.
        /// </summary>
        private async void Show(OperationType operationType, string tournamentSettingStatus, BLBaseGUID tournamentSettingId)
        {
            try
            {
                var viewModel = await CreateViewModel(operationType, tournamentSettingStatus, tournamentSettingId);
                // The window opens only after the view model has fully loaded.
                new LiveTournamentSettingWindow(viewModel).Show();
            }
            catch (Exception e)
            {
                // This catches a missing setting, a setting of another kind and any load failure;
                // in each case no window opens.
                MessageHelper.ProcessError(e);
            }
        }
    }

    /// <summary>
    /// Opens a live tournament setting from its row: for editing when the admin may and the setting
    /// still can be, otherwise for viewing.
    /// </summary>
    internal class OpenLiveTournamentSettingActionLogic : BaseOpenTournamentSettingActionLogic
    {
        /// <summary>
        /// The base receives the edit and view permission names.
        /// </summary>
        public OpenLiveTournamentSettingActionLogic(IServer server)
            : base(server, "Edit tournament setting", "View tournament setting")
        {
        }

        protected override ITournamentSettingActionLogic CreateActionLogic()
        {
            // Builds a new action logic for each open.
            return new LiveTournamentSettingActionLogic(server);
        }
    }
}
