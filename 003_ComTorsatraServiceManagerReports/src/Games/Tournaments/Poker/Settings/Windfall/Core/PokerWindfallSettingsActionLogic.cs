/*
 * Builds and shows the editor window of a poker windfall setting. The entry points pick an
 * operation type, either directly or from the admin's permission and the setting's status, and
 * call Show, which awaits CreateViewModel and opens a PokerWindfallSettingsWindow. CreateViewModel
 * loads the setting and its status, then builds a bean of options from the session data and
 * licensed features. It wires the game, buy-in, prize and accessibility view models to one shared
 * messenger and passes the repository's Save in as the saver. LoadData fetches the lists the
 * sections pick from, and any list that fails to load becomes an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Dictionaries;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Windfall;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.LevelsStructure;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Services;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.CompPoints.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core
{
    /// <summary>
    /// Opens a poker windfall (jackpot Sit'n'Go) setting for editing or viewing: loads the setting
    /// and what its window picks from, shows the window, and saves the setting back to the server.
    /// </summary>
    internal class PokerWindfallSettingsActionLogic
    {
        /// <summary>
        /// The server's dictionaries of the blind positions and of the Open Face Chinese poker
        /// fantasy and royalty kinds.
        /// </summary>
        private const string BLIND_POSITIONS_DICTIONARY = "DYID_BLIND_POSITION";

        private const string OFC_FANTASY_TYPES_DICTIONARY = "DYID_OFC_FANTASY_TYPE";

        private const string OFC_ROYALTY_TYPES_DICTIONARY = "DYID_OFC_ROYALTY_TYPE";

        /// <summary>
        /// The permissions of the poker tournament settings, which windfall settings are too.
        /// </summary>
        public const string CREATE_PERMISSION = "Create tournament setting";

        public const string EDIT_PERMISSION = "Edit tournament setting";

        public const string VIEW_PERMISSION = "View tournament setting";

        /// <summary>
        /// The connection for every repository, service and dictionary lookup in this class.
        /// </summary>
        private readonly IServer server;

        public PokerWindfallSettingsActionLogic(IServer server)
        {
            this.server = server;
        }

        /// <summary>
        /// Poker settings can only be edited when their status is Virgin or Closed. Any other
        /// status opens them read-only.
        /// </summary>
        public static bool IsEditable(BLConstants constants, BLBaseGUID status)
        {
            var tourneyStatus = constants.TourneySettingsStatuses;
            return tourneyStatus.Virgin.Equals(status) || tourneyStatus.Closed.Equals(status);
        }

        /// <summary>
        /// Opens a new setting with the window's defaults; it is stored as a new one.
        /// </summary>
        public void Create()
        {
            // New, not Create, is the operation type used here. There is no id, so CreateViewModel
            // keeps the fresh setting and a null status.
            Show(OperationType.New, null);
        }

        /// <summary>
        /// Opens the setting with the status for editing when the admin may edit settings and the
        /// status allows it, otherwise for viewing.
        /// </summary>
        public void Open(BLBaseGUID windfallSettingsId, BLBaseGUID status)
        {
            // Only this entry point lets the status decide the mode; Edit and View below force
            // their mode regardless of permission or status.
            Show(GetOperationType(status), windfallSettingsId);
        }

        /// <summary>
        /// Edit when the admin holds EDIT_PERMISSION and the status is editable, else View.
        /// </summary>
        public OperationType GetOperationType(BLBaseGUID status)
        {
            // The && short-circuits, so without the permission the status is never checked; the
            // status constants come from the server's cached session data.
            return ReportsBase.Permissions.PermissionsUtils.Check(EDIT_PERMISSION, server)
                   && IsEditable(SessionDataCache.Instance[server].Constants, status)
                ? OperationType.Edit
                : OperationType.View;
        }

        /// <summary>
        /// Opens for editing without checking the permission or the status.
        /// </summary>
        public void Edit(BLBaseGUID windfallSettingsId)
        {
            Show(OperationType.Edit, windfallSettingsId);
        }

        public void View(BLBaseGUID windfallSettingsId)
        {
            Show(OperationType.View, windfallSettingsId);
        }

        /// <summary>
        /// The window's view model, loaded with the stored setting; for OperationType.New (no id) a
        /// new setting with the sections' defaults.
        /// </summary>
        public async Task<PokerWindfallSettingsViewModel> CreateViewModel(OperationType operationType, BLBaseGUID windfallSettingsId)
        {
            var repository = new PokerWindfallSettingRepository(server);
            // New opens a fresh setting with no status; both are replaced when an id is given.
            var setting = new PokerWindfallSetting();
            BLBaseGUID status = null;
            if (windfallSettingsId != null)
            {
                var loaded = await repository.Get(windfallSettingsId);
                // An unknown id or a failed load throws before any view model is built, and Show
                // reports it.
                if (!loaded.IsLoaded)
                {
                    throw new TorsatraException($"The windfall setting {windfallSettingsId} is not found");
                }

                // The loaded result wraps both the setting and the id of its status.
                setting = loaded.Value.Value;
                status = loaded.Value.Status;
            }

            var context = new SessionContext(server);
            var bean = CreateBean(context);
            var messenger = new Messenger();
            // The prize section gets the payout table navigation, the tournament and bounty
            // jackpot services and the windfall jackpot action logic, plus a deal-making part set
            // after construction.
            var prizeViewModel = new PrizeViewModel(messenger, new PokerPayoutTableNavigationService(server),
                new TournamentJackpotService(server), new BountyJackpotService(server), new WindfallJackpotActionLogic(server))
            {
                DealMakingAdditionalViewModel = new DealMakingAdditionalViewModel()
            };
            // The game section picks levels structures through one navigation service per
            // tournament type, poker and Chinese, and the accessibility section's navigation
            // receives an empty array of ids. repository.Save is passed as a method group and
            // becomes the editor's saver.
            var viewModel = new PokerWindfallSettingsViewModel(
                new GameViewModel(messenger, new PokerWindfallService(bean), new Dictionary<TournamentType, PokerLevelsStructureNavigationService>
                {
                    [TournamentType.Poker] = new TournamentLevelsStructureNavigationService(TournamentType.Poker),
                    [TournamentType.Chinese] = new TournamentLevelsStructureNavigationService(TournamentType.Chinese)
                }),
                new BuyInViewModel(messenger, context.ServerFormatProvider),
                prizeViewModel,
                new AccessibilityViewModel(messenger, new PlayerAccessRuleNavigationService(server, new BLBaseGUID[0], null)),
                repository.Save);

            var statuses = context.Dictionaries.GetDictionary("DYID_TOURNAMENT_SETTING_STATUS");
            // The status id is turned into its display name; with no status, or a status missing
            // from the dictionary, the name is null.
            var statusName = status != null && statuses.ContainsKey(status) ? statuses[status] : null;
            // LoadData is awaited before Load runs, so the view model receives the bean, the
            // setting, the status name and every list in one call.
            viewModel.Load(bean, operationType, setting, statusName, await LoadData(context, bean));
            return viewModel;
        }

        /// <summary>
        /// What the sections offer, from the session data and the licensed features.
        /// </summary>
        private PokerWindfallSettingsBean CreateBean(SessionContext context)
        {
            var sessionData = context.SessionData;
            var constants = context.Constants;
            var features = new FeaturesService(server);
            var wallets = sessionData.GetWalletTypes(WalletAttributes.Games);
            // A single SATELLITES check drives both the tournament money flag and whether the
            // pocket wallet categories include tournament money.
            var tournamentMoney = features.HasFeature(FeatureKeys.SATELLITES);
            // This dictionary is read once because it feeds both the royalty dictionary and the
            // RoyaltiesAvailable flag: one entry gives false, two or more give true.
            var royaltyTypes = AllDictionaries.Instance.GetDictionary(OFC_ROYALTY_TYPES_DICTIONARY, server);
            // If the server has no Texas Hold'em type this is null, and the blind position game
            // list comes out empty.
            var texasHoldem = constants.ClubGameTypes.TexasHoldem;
            // The bean also preselects the session's default wallet, falling back to the first
            // games wallet, with a cash pocket. Jackpot editing depends on the admin's "Edit
            // jackpot" permission, and the comp points abbreviation is fixed.
            return new PokerWindfallSettingsBean
            {
                Games = sessionData.GamesConfig.GamesDictionary,
                PayoutStructureTypesDictionary = new PayoutStructureTypeEnumConverter(constants.PayoutStructureTypes)
                    .ConvertDictionary(context.Dictionaries.GetDictionary("DYID_PAYOUT_STRUCTURE_TYPE")),
                // Access rules and deal making come with every server; the others are licensed.
                AccessRulesFeatureEnabled = true,
                DealMakingFeatureEnabled = true,
                TournamentMoneyFeatureEnabled = tournamentMoney,
                CompPointsFeatureEnabled = features.HasFeature(FeatureKeys.COMP_POINTS),
                TicketsFeatureEnabled = features.HasFeature(FeatureKeys.TICKETS),
                TagsFeatureEnabled = features.HasFeature(FeatureKeys.TAGS),
                BountyJackpotFeatureEnabled = features.HasFeature(FeatureKeys.BOUNTY_JACKPOT),
                AvailableTournamentTypes = new[] { TournamentType.Poker, TournamentType.Chinese },
                ChinesePokerGameParametersBean = new ChinesePokerGameParametersBean
                {
                    ScoringTypes = constants.OfcScoringTypes,
                    FantasyTypes = constants.OfcFantasyTypes,
                    RoyaltyTypes = constants.OfcRoyaltyTypes,
                    FantasyTypesDictionary = AllDictionaries.Instance.GetDictionary(OFC_FANTASY_TYPES_DICTIONARY, server),
                    RoyaltyTypesDictionary = royaltyTypes,
                    ScoringAvailable = true,
                    RoyaltiesAvailable = royaltyTypes.Count > 1
                },
                Wallets = wallets,
                PocketWalletCategories = PocketWalletCategories.Create(wallets.Values, context.ServerFormatProvider, tournamentMoney),
                ChatAccessibility = context.Dictionaries.GetDictionary("DYID_CHAT_ACCESSIBILITY"),
                BlindPositionGameNames = sessionData.GamesConfig.PokerGamesDictionary.Values
                    .Where(game => texasHoldem != null && texasHoldem.Equals(game.GameType))
                    .Select(game => game.Name)
                    .ToList(),
                BlindPositionNames = AllDictionaries.Instance.GetDictionary(BLIND_POSITIONS_DICTIONARY, server),
                BlindPositionTypes = constants.BlindPositionTypes,
                Languages = sessionData.Languages,
                SelectedWalletId = sessionData.Options?.DefaultWalletId ?? wallets.Keys.FirstOrDefault(),
                SelectedPocketType = PocketType.Cash,
                FormatProvider = context.ServerFormatProvider,
                EditJackpotEnabled = ReportsBase.Permissions.PermissionsUtils.Check("Edit jackpot", server),
                ClubGameTypes = constants.ClubGameTypes,
                CompPointsShortName = "CP",
                PokerGameTypes = constants.PokerGameTypes,
                WebDocPageUrl = context.WebDocPageUrl
            };
        }

        /// <summary>
        /// The levels structures of both kinds, the tournament jackpots, the windfall payout tables,
        /// the bounty jackpots and the players' access rules; a list that fails to load is empty.
        /// </summary>
        private async Task<PokerWindfallSettingsData> LoadData(SessionContext context, PokerWindfallSettingsBean bean)
        {
            // The requests run one at a time, in the order written below.
            var levelsStructureRepository = new PokerLevelsStructureRepository(server);
            var jackpotRepository = new JackpotRepository(server);
            // Both kinds of levels structures are loaded, matching the poker and Chinese
            // tournament types the bean offers.
            var pokerLevels = await levelsStructureRepository.GetLevelsStructures(TournamentType.Poker);
            var chineseLevels = await levelsStructureRepository.GetLevelsStructures(TournamentType.Chinese);
            // Only jackpots of the tournament jackpot type are requested; the remaining filter
            // arguments are null.
            var jackpots = await jackpotRepository.GetJackpotNames(new[] { context.Constants.JackpotTypeIds.TournamentJackpot }, null, null, null);
            // Bounty jackpots are fetched only when the bean's feature flag is on; otherwise the
            // section receives an empty list.
            var bountyJackpots = bean.BountyJackpotFeatureEnabled ? await jackpotRepository.GetBountyJackpotItems() : null;
            // Only payout tables of the windfall structure type are offered.
            var payoutTables = await new PokerPayoutTableRepository(server).GetPayoutTableItemsByTypes(new[] { PayoutStructureType.Windfall });
            // Access rules are loaded for the player user type only.
            var accessRules = await new AccessRuleRepository(server).LoadRules(context.Constants.UserTypes.Player, null);
            // Each list falls back to an empty array when its load fails; the comp points settings
            // carry only the feature flag.
            return new PokerWindfallSettingsData
            {
                LevelsStructures = new Dictionary<TournamentType, IReadOnlyList<PokerLevelsStructureDictionaryItem>>
                {
                    [TournamentType.Poker] = pokerLevels.IsLoaded ? pokerLevels.Value : new PokerLevelsStructureDictionaryItem[0],
                    [TournamentType.Chinese] = chineseLevels.IsLoaded ? chineseLevels.Value : new PokerLevelsStructureDictionaryItem[0]
                },
                Jackpots = jackpots.IsLoaded ? jackpots.Objects : new BLEntityItem[0],
                BountyJackpots = bountyJackpots != null && bountyJackpots.IsLoaded ? bountyJackpots.Objects : new BountyJackpotItem[0],
                PayoutTables = payoutTables.IsLoaded ? payoutTables.Value : new BLPayoutStructureItem[0],
                AccessRules = accessRules.IsLoaded ? accessRules.Objects : new BLAccessRuleItem[0],
                CompPointsSettings = new BLCompPointsSettings(bean.CompPointsFeatureEnabled)
            };
        }

        /// <summary>
        /// Async void: a failure is shown here, as nothing awaits it.
        /// </summary>
        private async void Show(OperationType operationType, BLBaseGUID windfallSettingsId)
        {
            try
            {
                // The window is shown only after the view model and all its lists have loaded.
                var viewModel = await CreateViewModel(operationType, windfallSettingsId);
                new PokerWindfallSettingsWindow(viewModel).Show();
            }
            catch (Exception e)
            {
                // A missing setting or any load failure is reported here, and no window opens.
                MessageHelper.ProcessError(e);
            }
        }
    }
}
