using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A row of a tournament settings list: name, status and the satellite series it belongs to.
    /// </summary>
    [Serializable]
    public class TBaseTournamentSettingListItem : TIdentifiableTransportObject
    {
        public string name;

        public TGuid status;

        public TGuid seriesId;
    }

    /// <summary>
    /// What a tournament is called by: its name, kind, total buy-in and start.
    /// </summary>
    [Serializable]
    public class TTournamentCaption : TBaseTransportObject
    {
        public string name;

        public TGuid tourneyType;

        public TDecimal totalCost;

        public TGuid walletType;

        public DateTime? startDate;
    }

    /// <summary>
    /// A tournament found by a search: id, caption, starting stack and status.
    /// </summary>
    [Serializable]
    public class TTournamentShortInfo : TBaseTransportObject
    {
        public TGuid guid;

        public TTournamentCaption caption;

        public TDecimal startingStack;

        public TGuid status;
    }

    /// <summary>
    /// Searches tournaments: of the kinds, statuses, games and pocket given, whose name or id has the
    /// mask.
    /// </summary>
    [Serializable]
    public class TFindTournamentsArgs : TBaseTransportObject
    {
        public TGuid[] tourneyType;

        public string mask;

        public TGuid[] status;

        public string[] gameName;

        public TGuid pocket;
    }

    /// <summary>
    /// A poker tournament or Sit'n'Go setting as the server stores it.
    /// </summary>
    [Serializable]
    public class TTournamentSetting : TIdentifiableTransportObject
    {
        public string name;

        public TGuid seriesId;

        public TGuid tourneyType;

        public bool enableNow;

        public TGuid status;

        public TGuid walletType;

        public TGuid pocket;

        public TDecimal buyIn;

        public TDecimal fee;

        /// <summary>
        /// Null when the tournament has no knockout bounty.
        /// </summary>
        public TDecimal knockoutBounty;

        public TDecimal bountyJackpotFee;

        public TDecimal chipsPerPlayer;

        public bool allowCash;

        public bool allowTournamentMoney;

        public bool allowCompPoints;

        public bool allowTournamentTickets;

        public bool ticketsAutoregistration;

        public int ticketsAutoUsagePolicy;

        public int ticketsUnregPolicy;

        public TDecimal guaranteedPrize;

        public TGuid bountyJackpotId;

        public TGuid knockoutType;

        public int knockoutPercent;

        public bool moveBuyInToHouse;

        public TDecimal buyInToMove;

        public bool pauseOnFinalTable;

        public string descriptionForPauseOnFinalTable;

        public TGuid passwordType;

        public string password;

        public TGuid payoutTableId;

        public TGuid payoutStructureType;

        public TDecimal rebuyPrizeFee;

        public TDecimal rebuyFee;

        public TDecimal rebuyChips;

        public int rebuyLevels;

        public int rebuyCount;

        public int rebuyTimeOutSeconds;

        public bool rebuyForAllIn;

        public bool denyRebuysInPrizes;

        public bool allowRebuyCash;

        public bool allowRebuyTournamentMoney;

        public bool allowRebuyCompPoints;

        public bool remindParticipants;

        public int remindParticipantsPeriodMinutes;

        public TGuid resultNotificationType;

        public int resultNotificationPlaces;

        public TGuid resultNotificationTemplateId;

        public string gameName;

        public TDecimal liveTournamentPrizePool;

        public TGuid breakScheduleType;

        public bool singleEntry;

        public bool reEntry;

        public bool multiEntry;

        public TDecimal addonPrizeFee;

        public TDecimal addonFee;

        public TDecimal addonChips;

        /// <summary>
        /// Null when the tournament has no late registration.
        /// </summary>
        public TGuid lateRegistrationType;

        public bool shootout;

        public bool timeLimited;

        public TDealMakingSettings dealMakingSettings;

        public string[] passwords;

        public string[] tags;

        public TTeenPattiGameParams teenPattiGameParams;

        public TBaseSchedule schedule;

        public int announcePeriodMinutes;

        public bool announceForFirst;

        public int completePeriodMinutes;

        public TLocalizedText[] captions;

        public TLocalizedText[] descriptions;
    }
}
