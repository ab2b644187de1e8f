/*
 * Turns the transport constants into one object of id groups. The constructor passes each
 * transport sub-object, which may be null, to its group's constructor, and each group reads its
 * ids with GetBaseGUID. The groups share no state and read separate fields, so the order they are
 * built in has no effect. WalletPocket is the only group not filled from transport, and
 * ExpValCheck is a list instead of a group. All values are set once here and exposed through
 * get-only properties. The initiator, medal and e-mail template groups defined below follow the
 * same pattern.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The server's fixed ids of enum-like values, by group, as the session data brings them.
    /// Each group is a class of its own whose properties are the ids.
    /// </summary>
    public class BLConstants
    {
        /// <summary>
        /// A null transport is accepted. Each group is still created and receives null, so the
        /// groups exist but the ids inside them are null.
        /// </summary>
        public BLConstants(TConstants transport)
        {
            // Every group is constructed with new, so no group property is ever null, even for
            // null transport. Only the ids inside a group can be null.
            InitiatorTypes = new BLInitiatorTypes(transport?.initiatorTypes);
            JackpotTypeIds = new JackpotTypeIds(transport?.jackpotTypeIds);
            JackpotStatus = new BLJackpotStatus(transport?.jackpotStatus);
            TourneyTypes = new BLTourneyTypes(transport?.tourneyTypes);
            CasinoGameMathGui = new BLCasinoGameMathGui(transport?.casinoGameMathGui);
            SlotMachineAvailabilityTypes = new BLSlotMachineAvailabilityTypes(transport?.slotMachineAvailabilityTypes);
            RemoteGameTypes = new BLRemoteGameTypes(transport?.remoteGameTypes);
            ClubGameTypes = new BLClubGameTypes(transport?.clubGameTypes);
            LeaderboardSchedulePeriodIds = new BLLeaderboardSchedulePeriodIds(transport?.leaderboardSchedulePeriodIds);
            ContestTypeIds = new BLContestTypeIds(transport?.contestTypeIds);
            CashDropPayoutDateType = new BLCashDropPayoutDateType(transport?.cashDropPayoutDateType);
            CashDropPrizeTypeIds = new CashDropPrizeTypeIds(transport?.cashDropPrizeTypeIds);
            MissionTypes = new BLMissionTypes(transport?.missionTypes);
            PlayTournamentsMissionPlayerMust = new BLPlayTournamentsMissionPlayerMust(transport?.playTournamentsMissionPlayerMust);
            MedalTypes = new BLMedalTypes(transport?.medalTypes);
            EmailTemplateTypes = new BLEmailTemplateTypes(transport?.emailTemplateTypes);
            UserAccessAreas = new BLUserAccessAreas(transport?.userAccessAreas);
            ContentFormats = new ContentFormats(transport?.contentFormats);
            MessageInternalLinkTypes = new BLMessageInternalLinkTypes(transport?.messageInternalLinkTypes);
            UserStatuses = new BLUserStatuses(transport?.userStatuses);
            UserTypes = new BLUserTypes(transport?.userTypes);
            TransactionPromoCodeType = new BLTransactionPromoCodeType(transport?.transactionPromoCodeType);
            TransactionPromoCodeStatus = new BLTransactionPromoCodeStatus(transport?.transactionPromoCodeStatus);
            RegistrationFieldStatusIds = new BLRegistrationFieldStatusIds(transport?.registrationFieldStatusIds);
            AvatarsPackStatusIds = new BLAvatarsPackStatusIds(transport?.avatarsPackStatusIds);
            ScheduleTypes = new BLScheduleTypes(transport?.scheduleTypes);
            DayOfMonthTypes = new BLDayOfMonthTypes(transport?.dayOfMonthTypes);
            PayoutStructureTypes = new BLPayoutStructureTypes(transport?.payoutStructureTypes);
            PayoutTicketTypes = new BLPayoutTicketTypes(transport?.payoutTicketTypes);
            PrizesDistributionRules = new BLPrizesDistributionRules(transport?.prizesDistributionRules);
            TourneySettingsStatuses = new BLTourneySettingsStatuses(transport?.tourneySettingsStatuses);
            TournamentStatuses = new BLTournamentStatuses(transport?.tournamentStatuses);
            // The property names do not always match the transport fields. Here
            // TournamentPlayerStatus reads tournamentPlayerStatuses, and KnockoutType below reads
            // knockoutTypes, so look up the transport field by this line, not by the property
            // name.
            TournamentPlayerStatus = new BLTournamentPlayerStatus(transport?.tournamentPlayerStatuses);
            KnockoutType = new BLKnockoutTypes(transport?.knockoutTypes);
            LateRegistrationTypes = new BLLateRegistrationTypes(transport?.lateRegistrationTypes);
            PasswordTypes = new BLPasswordTypes(transport?.passwordTypes);
            TournamentBreakTypes = new BLTournamentBreakType(transport?.tournamentBreakTypes);
            TournamentResultNotificationType = new BLTournamentResultNotificationType(transport?.tournamentResultNotificationTypes);
            DatePeriodIds = new BLDatePeriodIds(transport?.datePeriodIds);
            QuickSeatBlockTypes = new QuickSeatBlockTypeIds(transport?.quickSeatBlockTypes);
            QuickSeatBlockStatuses = new QuickSeatBlockStatusIds(transport?.quickSeatBlockStatuses);
            QuickSeatBlockFields = new QuickSeatBlockFieldIds(transport?.quickSeatBlockFields);
            GameClientAppearanceTypes = new BLGameClientAppearanceTypes(transport?.gameClientAppearanceTypes);
            PokerTableAttributes = new BLPokerTableAttributes(transport?.pokerTableAttributes);
            SharedTypes = new BLSharedTypes(transport?.sharedTypes);
            GamesConfigOptions = new BLGamesConfigOptions(transport?.gamesConfigOptions);
            PokerGameTypes = new BLPokerGameTypes(transport?.pokerGameTypes);
            BlindPositionTypes = new BLBlindPosition(transport?.blindPositionTypes);
            OfcScoringTypes = new BLOfcScoringTypes(transport?.ofcScoringTypes);
            OfcFantasyTypes = new BLOfcFantasyTypes(transport?.ofcFantasyTypes);
            OfcRoyaltyTypes = new BLOfcRoyaltyTypes(transport?.ofcRoyaltyTypes);
            // If transport or its expValCheck array is null, an empty array is used, so
            // ExpValCheck becomes an empty list instead of null. Otherwise each element becomes
            // one BLExpressionsValidityCheck built from its key and regExpMask, in the same order.
            // For example, an array of three entries yields a list of three checks. ToList copies
            // the results into a new list, so later changes to the transport array do not reach
            // this list.
            ExpValCheck = (transport?.expValCheck ?? new TExpressionValidity[0]).Select(check => new BLExpressionsValidityCheck(check.key, check.regExpMask)).ToList();
        }

        /// <summary>
        /// Like every other property of this class, this holds the object built in the constructor
        /// and cannot be replaced afterwards.
        /// </summary>
        public BLInitiatorTypes InitiatorTypes { get; }

        public JackpotTypeIds JackpotTypeIds { get; }

        public BLJackpotStatus JackpotStatus { get; }

        public BLTourneyTypes TourneyTypes { get; }

        public BLCasinoGameMathGui CasinoGameMathGui { get; }

        public BLSlotMachineAvailabilityTypes SlotMachineAvailabilityTypes { get; }

        public BLRemoteGameTypes RemoteGameTypes { get; }

        public BLClubGameTypes ClubGameTypes { get; }

        public BLLeaderboardSchedulePeriodIds LeaderboardSchedulePeriodIds { get; }

        public BLContestTypeIds ContestTypeIds { get; }

        public BLCashDropPayoutDateType CashDropPayoutDateType { get; }

        public CashDropPrizeTypeIds CashDropPrizeTypeIds { get; }

        public BLMissionTypes MissionTypes { get; }

        public BLPlayTournamentsMissionPlayerMust PlayTournamentsMissionPlayerMust { get; }

        public BLMedalTypes MedalTypes { get; }

        public BLEmailTemplateTypes EmailTemplateTypes { get; }

        public BLDatePeriodIds DatePeriodIds { get; }

        public BLUserAccessAreas UserAccessAreas { get; }

        public ContentFormats ContentFormats { get; }

        public BLMessageInternalLinkTypes MessageInternalLinkTypes { get; }

        public BLUserStatuses UserStatuses { get; }

        public BLUserTypes UserTypes { get; }

        public BLTransactionPromoCodeType TransactionPromoCodeType { get; }

        public BLTransactionPromoCodeStatus TransactionPromoCodeStatus { get; }

        public BLRegistrationFieldStatusIds RegistrationFieldStatusIds { get; }

        public BLAvatarsPackStatusIds AvatarsPackStatusIds { get; }

        public BLScheduleTypes ScheduleTypes { get; }

        public BLDayOfMonthTypes DayOfMonthTypes { get; }

        public BLPayoutStructureTypes PayoutStructureTypes { get; }

        public BLPayoutTicketTypes PayoutTicketTypes { get; }

        public BLPrizesDistributionRules PrizesDistributionRules { get; }

        public BLTourneySettingsStatuses TourneySettingsStatuses { get; }

        public BLTournamentStatuses TournamentStatuses { get; }

        /// <summary>
        /// WalletPocket, declared just below, is created by its own initializer with no transport
        /// data, so it is the same whatever the session brings.
        /// </summary>
        public BLTournamentPlayerStatus TournamentPlayerStatus { get; }

        /// <summary>
        /// The wallet pockets money of reports is kept in.
        /// </summary>
        public BLWalletPocket WalletPocket { get; } = new BLWalletPocket();

        public BLKnockoutTypes KnockoutType { get; }

        public BLLateRegistrationTypes LateRegistrationTypes { get; }

        public BLPasswordTypes PasswordTypes { get; }

        public BLTournamentBreakType TournamentBreakTypes { get; }

        public BLTournamentResultNotificationType TournamentResultNotificationType { get; }

        public QuickSeatBlockTypeIds QuickSeatBlockTypes { get; }

        public QuickSeatBlockStatusIds QuickSeatBlockStatuses { get; }

        public QuickSeatBlockFieldIds QuickSeatBlockFields { get; }

        public BLGameClientAppearanceTypes GameClientAppearanceTypes { get; }

        public BLPokerTableAttributes PokerTableAttributes { get; }

        public BLSharedTypes SharedTypes { get; }

        public BLGamesConfigOptions GamesConfigOptions { get; }

        public BLPokerGameTypes PokerGameTypes { get; }

        public BLBlindPosition BlindPositionTypes { get; }

        public BLOfcScoringTypes OfcScoringTypes { get; }

        public BLOfcFantasyTypes OfcFantasyTypes { get; }

        /// <summary>
        /// ExpValCheck below is typed as IReadOnlyList, so callers read the checks but are not
        /// given a way to add or remove them.
        /// </summary>
        public BLOfcRoyaltyTypes OfcRoyaltyTypes { get; }

        /// <summary>
        /// The masks the server checks the values of fields with, by kind of field.
        /// </summary>
        public IReadOnlyList<BLExpressionsValidityCheck> ExpValCheck { get; }
    }

    /// <summary>
    /// The ids of the kinds of initiator of a change.
    /// </summary>
    public class BLInitiatorTypes
    {
        /// <summary>
        /// A null transport leaves Admin, Player and System all null, because ?. skips each
        /// GetBaseGUID call.
        /// </summary>
        public BLInitiatorTypes(TInitiatorTypes transport)
        {
            Admin = transport?.admin.GetBaseGUID();
            Player = transport?.player.GetBaseGUID();
            System = transport?.system.GetBaseGUID();
        }

        public BLBaseGUID Admin { get; }

        public BLBaseGUID Player { get; }

        public BLBaseGUID System { get; }
    }

    /// <summary>
    /// The ids of the kinds of medal: an icon on the player's balloon, a medal in the tooltip, a
    /// medal only its owner sees.
    /// </summary>
    public class BLMedalTypes
    {
        /// <summary>
        /// Reads the three medal kind ids from their own transport fields. For null transport, all
        /// three stay null.
        /// </summary>
        public BLMedalTypes(TMedalTypes transport)
        {
            Icon = transport?.icon.GetBaseGUID();
            Medal = transport?.medal.GetBaseGUID();
            PrivateMedal = transport?.privateMedal.GetBaseGUID();
        }

        public BLBaseGUID Icon { get; }

        public BLBaseGUID Medal { get; }

        public BLBaseGUID PrivateMedal { get; }
    }

    /// <summary>
    /// The ids of the e-mail templates a payment system sends to the player: deposit approved,
    /// deposit failed.
    /// </summary>
    public class BLEmailTemplateTypes
    {
        /// <summary>
        /// Only these two template ids are read. A null transport leaves both null.
        /// </summary>
        public BLEmailTemplateTypes(TEmailTemplateTypes transport)
        {
            PlayerDepositApproved = transport?.playerDepositApproved.GetBaseGUID();
            PlayerDepositFailed = transport?.playerDepositFailed.GetBaseGUID();
        }

        public BLBaseGUID PlayerDepositApproved { get; }

        public BLBaseGUID PlayerDepositFailed { get; }
    }
}
