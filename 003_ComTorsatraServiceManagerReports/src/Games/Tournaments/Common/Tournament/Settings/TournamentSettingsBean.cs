using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings
{
    /// <summary>
    /// What the editor of a tournament setting works with besides the setting: the operation, the
    /// server's wallets, pockets, constants and names, the licensed features that show or hide its
    /// parts, and how the edited setting is saved.
    /// </summary>
    internal class TournamentSettingsBean
    {
        private readonly SessionContext context;
        private readonly FeaturesService featuresService;

        public TournamentSettingsBean(IServer server, OperationType operationType, TourneyTypes tourneyType, bool isSatellite)
        {
            context = new SessionContext(server);
            featuresService = new FeaturesService(server);
            OperationType = operationType;
            TourneyType = tourneyType;
            IsSatellite = isSatellite;

            var sessionData = context.SessionData;
            Wallets = sessionData.GetWalletTypes(WalletAttributes.Games);
            PocketWalletCategories = PocketWalletCategories.Create(Wallets.Values, context.ServerFormatProvider, TournamentMoneyFeatureEnabled);
            SelectedWalletId = sessionData.Options?.DefaultWalletId ?? Wallets.Keys.FirstOrDefault();
            SelectedPocketType = PocketType.Cash;

            var dictionaries = context.Dictionaries;
            ResultNotificationType = dictionaries.GetDictionary("DYID_TOURNAMENT_RESULT_NOTIFICATION_TYPE");
            PayoutStructureTypesDictionary = new PayoutStructureTypeEnumConverter(Constants.PayoutStructureTypes)
                .ConvertDictionary(dictionaries.GetDictionary("DYID_PAYOUT_STRUCTURE_TYPE"));
        }

        public IServer Server => context.Server;

        public BLConstants Constants => context.Constants;

        public WebDocPageUrl WebDocPageUrl => context.WebDocPageUrl;

        public OperationType OperationType { get; }

        public TourneyTypes TourneyType { get; }

        public bool IsSatellite { get; }

        /// <summary>
        /// The general settings are read-only in view mode.
        /// </summary>
        public bool IsGeneralSettingsReadOnly => OperationType == OperationType.View;

        /// <summary>
        /// The schedule is read-only in view mode.
        /// </summary>
        public bool IsScheduleSettingsReadOnly => OperationType == OperationType.View;

        /// <summary>
        /// The status name of the edited setting; none for a new one.
        /// </summary>
        public string TournamentSettingStatus { get; set; }

        /// <summary>
        /// The setting being edited, which Save stores.
        /// </summary>
        public BLBaseTournamentSetting TournamentSetting { get; set; }

        /// <summary>
        /// The wallets tournaments can be played for, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, BLWalletType> Wallets { get; }

        public PocketWalletCategories PocketWalletCategories { get; }

        public BLBaseGUID SelectedWalletId { get; set; }

        public PocketType? SelectedPocketType { get; set; }

        public string CompPointsShortName { get; set; } = "CP";

        /// <summary>
        /// The games of the server by name.
        /// </summary>
        public IDictionary<string, BLBaseGame> Games => context.SessionData.GamesConfig.GamesDictionary;

        public IReadOnlyList<Language> Languages => context.SessionData.Languages;

        public LanguageCode DefaultLanguageCode => context.SessionData.Options?.DefaultLanguageCode;

        public BLKnockoutTypes KnockoutTypes => Constants.KnockoutType;

        public BLLateRegistrationTypes LateRegistrationTypes => Constants.LateRegistrationTypes;

        public BLPasswordTypes PasswordTypes => Constants.PasswordTypes;

        public BLTournamentResultNotificationType TournamentResultNotificationType => Constants.TournamentResultNotificationType;

        /// <summary>
        /// The names of whom a result notice is sent to, by id.
        /// </summary>
        public IReadOnlyDictionary<BLBaseGUID, string> ResultNotificationType { get; }

        public IReadOnlyDictionary<PayoutStructureType, string> PayoutStructureTypesDictionary { get; }

        /// <summary>
        /// The message template of the reminder sent to participants before the start.
        /// </summary>
        public BLBaseGUID TournamentParticipationReminderTemplateId { get; set; }

        public bool TournamentMoneyFeatureEnabled => featuresService.HasFeature(FeatureKeys.SATELLITES);

        public bool CompPointsFeatureEnabled => featuresService.HasFeature(FeatureKeys.COMP_POINTS);

        public bool TicketsFeatureEnabled => featuresService.HasFeature(FeatureKeys.TICKETS);

        public bool BountyJackpotFeatureEnabled => featuresService.HasFeature(FeatureKeys.BOUNTY_JACKPOT);

        public bool EnableKnockout => featuresService.HasFeature(FeatureKeys.KNOCKOUT_TOURNAMENTS);

        /// <summary>
        /// Stores the edited setting; true when stored. Set by whoever opens the editor.
        /// </summary>
        public Func<BLBaseTournamentSetting, System.Threading.Tasks.Task<bool>> Saver { get; set; }

        /// <summary>
        /// Told whether the setting was stored.
        /// </summary>
        public Action<bool> OnSave { get; set; }

        /// <summary>
        /// Stores the edited setting and tells OnSave how it went.
        /// </summary>
        public async void Save()
        {
            try
            {
                var saved = Saver != null && await Saver(TournamentSetting);
                OnSave?.Invoke(saved);
            }
            catch (Exception e)
            {
                MessageHelper.ProcessError(e);
                OnSave?.Invoke(false);
            }
        }
    }
}
