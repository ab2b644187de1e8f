using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// What a server tells the client once after the login: its constants, options, languages,
    /// countries, wallet types, time zones, sites (faces), configs and dictionaries.
    /// </summary>
    [Serializable]
    public class TSessionData : TBaseTransportObject
    {
        public TConstants constants;

        public TServerOptions options;

        public TLanguage[] languages;

        public TEntityItem[] countries;

        public TWalletType[] walletTypes;

        public string[] timeZoneIds;

        public TFace[] faces;

        public TAccCoarseningConfig accCoarseningConfig;

        public TSessionStatisticsFilterGroup[] sessionStatisticsFilterGroups;

        public TDictionary[] dictionaries;

        public TRemoteSystem[] remoteSystems;

        public TGamesConfig gamesConfig;

        public TGameParametersWizardConfig[] gameParametersWizardConfigs;

        public TNewsType[] newsTypes;

        public TNewsTextParameter[] newsParameters;

        public TQuickSeatCategory[] quickSeatCategories;
    }

    /// <summary>
    /// The server's fixed ids of enum-like values, by group.
    /// </summary>
    [Serializable]
    public class TConstants : TBaseTransportObject
    {
        public TQuickSeatBlockTypeIds quickSeatBlockTypes;

        public TQuickSeatBlockStatusIds quickSeatBlockStatuses;

        public TQuickSeatBlockFieldIds quickSeatBlockFields;

        public TGameClientAppearanceTypes gameClientAppearanceTypes;

        public TPokerTableAttributes pokerTableAttributes;

        public TSharedTypes sharedTypes;

        public TGamesConfigOptions gamesConfigOptions;

        public TPokerGameTypes pokerGameTypes;

        public TBlindPositionTypes blindPositionTypes;

        public TOfcScoringTypes ofcScoringTypes;

        public TOfcFantasyTypes ofcFantasyTypes;

        public TOfcRoyaltyTypes ofcRoyaltyTypes;

        public TEmailTemplateTypes emailTemplateTypes;

        public TInitiatorTypes initiatorTypes;

        public TJackpotTypeIds jackpotTypeIds;

        public TJackpotStatus jackpotStatus;

        public TTourneyTypeIds tourneyTypes;

        public TCasinoGameMathGui casinoGameMathGui;

        public TSlotMachineAvailabilityTypes slotMachineAvailabilityTypes;

        public TRemoteGameTypes remoteGameTypes;

        public TClubGameTypes clubGameTypes;

        public TLeaderboardSchedulePeriodIds leaderboardSchedulePeriodIds;

        public TContestTypeIds contestTypeIds;

        public TCashDropPayoutDateType cashDropPayoutDateType;

        public TCashDropPrizeTypeIds cashDropPrizeTypeIds;

        public TMissionTypes missionTypes;

        public TPlayTournamentsMissionPlayerMust playTournamentsMissionPlayerMust;

        public TMedalTypes medalTypes;

        public TUserAccessAreas userAccessAreas;

        public TContentFormats contentFormats;

        public TMessageInternalLinkTypes messageInternalLinkTypes;

        public TUserStatuses userStatuses;

        public TUserTypes userTypes;

        public TTransactionPromoCodeType transactionPromoCodeType;

        public TTransactionPromoCodeStatus transactionPromoCodeStatus;

        public TRegistrationFieldStatusIds registrationFieldStatusIds;

        public TAvatarsPackStatusIds avatarsPackStatusIds;

        public TScheduleTypes scheduleTypes;

        public TDayOfMonthTypes dayOfMonthTypes;

        public TPayoutStructureTypes payoutStructureTypes;

        public TPayoutTicketTypes payoutTicketTypes;

        public TPrizesDistributionRules prizesDistributionRules;

        public TTourneySettingsStatuses tourneySettingsStatuses;

        public TTournamentStatuses tournamentStatuses;

        public TTournamentPlayerStatuses tournamentPlayerStatuses;

        public TKnockoutTypes knockoutTypes;

        public TLateRegistrationTypes lateRegistrationTypes;

        public TPasswordTypes passwordTypes;

        public TTournamentBreakTypes tournamentBreakTypes;

        public TTournamentResultNotificationTypes tournamentResultNotificationTypes;

        public TDatePeriodIds datePeriodIds;

        public TExpressionValidity[] expValCheck;
    }

    /// <summary>
    /// The ids of the kinds of initiator of a change.
    /// </summary>
    [Serializable]
    public class TInitiatorTypes : TBaseTransportObject
    {
        public TGuid admin;

        public TGuid player;

        public TGuid system;
    }

    /// <summary>
    /// The ids of the e-mail templates a payment system sends: deposit approved, deposit failed.
    /// </summary>
    [Serializable]
    public class TEmailTemplateTypes : TBaseTransportObject
    {
        public TGuid playerDepositApproved;

        public TGuid playerDepositFailed;
    }

    /// <summary>
    /// The ids of the kinds of medal.
    /// </summary>
    [Serializable]
    public class TMedalTypes : TBaseTransportObject
    {
        public TGuid icon;

        public TGuid medal;

        public TGuid privateMedal;
    }

    /// <summary>
    /// The server's defaults: the language, country and wallet new objects start with.
    /// </summary>
    [Serializable]
    public class TServerOptions : TBaseTransportObject
    {
        public string defaultLanguageCode;

        public TGuid defaultCountryId;

        public TGuid defaultWalletId;

        public TGuid playerEmailConfirmationNewPlayerTemplateId;

        public TGuid playerEmailConfirmationExistingPlayerTemplateId;
    }

    /// <summary>
    /// A language the server's sites speak, by its code.
    /// </summary>
    [Serializable]
    public class TLanguage : TBaseTransportObject
    {
        public string code;

        public string name;
    }

    /// <summary>
    /// A kind of money (wallet) of the server: its names, its currency's code (none for tokens)
    /// and what it is used for.
    /// </summary>
    [Serializable]
    public class TWalletType : TBaseTransportObject
    {
        public TGuid guid;

        public string name;

        public string shortName;

        public string currencyCode;

        public string[] attributes;
    }

    /// <summary>
    /// A site (face) of the server and the domain group it belongs to.
    /// </summary>
    [Serializable]
    public class TFace : TBaseTransportObject
    {
        public string name;

        public string domain;
    }

    /// <summary>
    /// How the server keeps accounting data: by the hour for the last hourlyDays days, then by
    /// the day for dailyDays days more, by the month before that.
    /// </summary>
    [Serializable]
    public class TAccCoarseningConfig : TBaseTransportObject
    {
        public int hourlyDays;

        public int dailyDays;
    }

    /// <summary>
    /// A group of game session statistics that a report can show.
    /// </summary>
    [Serializable]
    public class TSessionStatisticsFilterGroup : TBaseTransportObject
    {
        public string name;

        public TSessionStatisticsFilterGroupEntry[] entries;
    }

    /// <summary>
    /// A statistic of a group, and whether its value is a percentage.
    /// </summary>
    [Serializable]
    public class TSessionStatisticsFilterGroupEntry : TBaseTransportObject
    {
        public string name;

        public bool percents;
    }

    /// <summary>
    /// A server dictionary: its id (DYID_...) and its items.
    /// </summary>
    [Serializable]
    public class TDictionary : TBaseTransportObject
    {
        public string id;

        public TEntityItem[] items;
    }
}
