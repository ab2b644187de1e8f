/*
 * A poker tournament setting that converts to and from TTournamentSetting, the server's transport
 * form. The transport constructor resolves the tourney type through the server's constants, chains
 * to the plain constructor and then copies each field. Along the way it turns missing decimals
 * into zero and second or minute counts into TimeSpans. CreateTransport goes the other way and
 * builds a fresh transport from the current values. Both directions use the constants held for the
 * server in their enum-to-id conversions, so the ids written are those of the server the setting
 * was made for.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Common
{
    /// <summary>
    /// A poker tournament or Sit'n'Go setting, read from the server's transport of it and written
    /// back into one.
    /// </summary>
    internal class BLTournamentSetting : BLBaseTournamentSetting, ITransportable<TTournamentSetting>
    {
        /// <summary>
        /// These are the server's constants, used for the tourney type, knockout, password and
        /// payout structure conversions in both directions.
        /// </summary>
        private readonly BLConstants constants;

        /// <summary>
        /// A new setting of the kind, with no values yet.
        /// </summary>
        public BLTournamentSetting(TourneyTypes tourneyType, IServer server)
            : base(SessionDataCache.Instance[server].Constants)
        {
            // These are the same constants the base receives, stored here for this class's own
            // conversions.
            constants = SessionDataCache.Instance[server].Constants;
            TourneyType = tourneyType;
        }

        /// <summary>
        /// The tourney type is converted before chaining, so TourneyType is already set when
        /// TicketsSettings is built from it below.
        /// </summary>
        public BLTournamentSetting(TTournamentSetting transport, IServer server)
            : this(new TourneyTypeEnumConverter(SessionDataCache.Instance[server].Constants.TourneyTypes).CreateEnum(transport.tourneyType.GetBaseGUID()), server)
        {
            Guid = transport.guid.GetBaseGUID();
            Status = transport.status.GetBaseGUID();
            Name = transport.name;
            SeriesId = transport.seriesId.GetBaseGUID();
            EnableNow = transport.enableNow;
            WalletId = transport.walletType.GetBaseGUID();
            // The pocket travels as the enum member's name. An absent pocket stays null,
            // Enum.Parse throws on a name PocketType lacks, and CreateTransport writes the name
            // back the same way.
            PocketType = transport.pocket == null ? (PocketType?)null : (PocketType)Enum.Parse(typeof(PocketType), transport.pocket.value);
            // Required amounts go through GetDecimal, so a missing one reads as 0.
            BuyIn = GetDecimal(transport.buyIn);
            Fee = GetDecimal(transport.fee);
            // Only the knockout bounty stays nullable, and CreateTransport sends it as null again
            // when unset.
            KnockoutBounty = transport.knockoutBounty.GetDecimalNullable();
            BountyJackpotFee = GetDecimal(transport.bountyJackpotFee);
            ChipsPerPlayer = GetDecimal(transport.chipsPerPlayer);
            AllowCash = transport.allowCash;
            AllowTournamentMoney = transport.allowTournamentMoney;
            AllowCompPoints = transport.allowCompPoints;
            AllowTournamentTickets = transport.allowTournamentTickets;
            // Ticket settings are built only when tickets are allowed; otherwise CreateTransport
            // writes the defaults false, DoNotUse and Denied. The policy ints are cast without
            // checks, so an unknown number becomes an unnamed enum value.
            if (transport.allowTournamentTickets)
            {
                TicketsSettings = new TicketsSettings(TourneyType, transport.ticketsAutoregistration,
                    (TicketAutoUsagePolicy)transport.ticketsAutoUsagePolicy, (TicketUnregPolicy)transport.ticketsUnregPolicy);
            }

            GuaranteedPrize = GetDecimal(transport.guaranteedPrize);
            BountyJackpotId = transport.bountyJackpotId.GetBaseGUID();
            var knockoutType = transport.knockoutType.GetBaseGUID();
            // A knockout type is applied only when it is present and is not the None constant;
            // otherwise the transport's percent is not read.
            if (knockoutType != null && !knockoutType.Equals(constants.KnockoutType.None))
            {
                SetKnockoutPercent(knockoutType, transport.knockoutPercent);
            }

            // There are only two cases: moveBuyInToHouse true means House and false means Self,
            // and CreateTransport maps House back to true.
            PrizePoolUsage = transport.moveBuyInToHouse ? TournamentPrizePoolUsageType.House : TournamentPrizePoolUsageType.Self;
            BuyInToMove = GetDecimal(transport.buyInToMove);
            PauseOnFinalTable = transport.pauseOnFinalTable;
            DescriptionForPauseOnFinalTable = transport.descriptionForPauseOnFinalTable;
            // A missing password type falls back to the server's no-password constant.
            PasswordType = transport.passwordType.GetBaseGUID() ?? constants.PasswordTypes.NoPassword;
            Password = transport.password;
            var payoutTableId = transport.payoutTableId.GetBaseGUID();
            // A payout table is set only when its id is present, and its structure type comes from
            // the transport's payoutStructureType in the same call.
            if (payoutTableId != null)
            {
                SetPayoutTable(new PayoutStructureTypeEnumConverter(constants.PayoutStructureTypes).CreateEnum(transport.payoutStructureType.GetBaseGUID()), payoutTableId);
            }

            RebuyPrizeFee = GetDecimal(transport.rebuyPrizeFee);
            RebuyFee = GetDecimal(transport.rebuyFee);
            RebuyChips = GetDecimal(transport.rebuyChips);
            RebuyLevels = transport.rebuyLevels;
            RebuyCount = transport.rebuyCount;
            // This field is counted in seconds, while the remind, announce and complete periods
            // are in minutes. CreateTransport casts back with (int) and drops fractions, so a
            // 90-second period written as minutes becomes 1.
            RebuyTimeOut = TimeSpan.FromSeconds(transport.rebuyTimeOutSeconds);
            RebuyForAllIn = transport.rebuyForAllIn;
            DenyRebuysInPrizes = transport.denyRebuysInPrizes;
            AllowRebuyCash = transport.allowRebuyCash;
            AllowRebuyTournamentMoney = transport.allowRebuyTournamentMoney;
            AllowRebuyCompPoints = transport.allowRebuyCompPoints;
            RemindParticipants = transport.remindParticipants;
            RemindParticipantsPeriod = TimeSpan.FromMinutes(transport.remindParticipantsPeriodMinutes);
            ResultNotificationType = transport.resultNotificationType.GetBaseGUID();
            ResultNotificationPlaces = transport.resultNotificationPlaces;
            ResultNotificationTemplateId = transport.resultNotificationTemplateId.GetBaseGUID();
            GameName = transport.gameName;
            LiveTournamentPrizePool = GetDecimal(transport.liveTournamentPrizePool);
            BreakScheduleType = transport.breakScheduleType.GetBaseGUID();
            // SetSingleEntry is called only when the flag is true; false leaves the value as the
            // constructors left it.
            if (transport.singleEntry)
            {
                SetSingleEntry();
            }

            ReEntry = transport.reEntry;
            MultiEntry = transport.multiEntry;
            AddonPrizeFee = GetDecimal(transport.addonPrizeFee);
            AddonFee = GetDecimal(transport.addonFee);
            AddonChips = GetDecimal(transport.addonChips);
            LateRegistrationType = transport.lateRegistrationType.GetBaseGUID();
            Shootout = transport.shootout;
            TimeLimited = transport.timeLimited;
            DealMakingSettings = PokerWindfallSettingTransportConverter.CreateDealMakingSettings(transport.dealMakingSettings);

            // Passwords are taken as given, null included, while missing tags become an empty
            // array.
            Passwords = transport.passwords;
            Tags = transport.tags ?? new string[0];
            // Absent Teen Patti parameters stay null, and CreateTransport writes null for them
            // again.
            TeenPattiGameParams = transport.teenPattiGameParams == null ? null : new TeenPattiGameParams(transport.teenPattiGameParams);
            Schedule = ScheduleTransportConverter.GetSchedule(transport.schedule, server);
            AnnouncePeriod = TimeSpan.FromMinutes(transport.announcePeriodMinutes);
            AnnounceForFirst = transport.announceForFirst;
            CompletePeriod = TimeSpan.FromMinutes(transport.completePeriodMinutes);
            // Missing caption and description lists are treated as empty, and each entry is set
            // under its own language code.
            foreach (var caption in transport.captions ?? new TLocalizedText[0])
            {
                SetCaption(new LanguageCode(caption.languageCode), caption.text);
            }

            foreach (var description in transport.descriptions ?? new TLocalizedText[0])
            {
                SetDescription(new LanguageCode(description.languageCode), description.text);
            }
        }

        /// <summary>
        /// The status of a stored setting; none for a new one.
        /// </summary>
        public BLBaseGUID Status { get; set; }

        /// <summary>
        /// Each call builds a new transport from the current values. Unset nullable values such as
        /// the pocket, knockout bounty and payout structure type are sent as null, and TimeSpans
        /// are cut to whole seconds or minutes.
        /// </summary>
        public TTournamentSetting CreateTransport()
        {
            // Captions and descriptions go out as one TLocalizedText per entry, carrying the
            // language code's Code string.
            return new TTournamentSetting
            {
                guid = TLConverter.PrepareGuid(Guid),
                status = TLConverter.PrepareGuid(Status),
                name = Name,
                seriesId = TLConverter.PrepareGuid(SeriesId),
                tourneyType = TLConverter.PrepareGuid(new TourneyTypeEnumConverter(constants.TourneyTypes).CreateId(TourneyType)),
                enableNow = EnableNow,
                walletType = TLConverter.PrepareGuid(WalletId),
                pocket = PocketType == null ? null : new TGuid { value = PocketType.Value.ToString() },
                buyIn = TLConverter.PrepareDecimal(BuyIn),
                fee = TLConverter.PrepareDecimal(Fee),
                knockoutBounty = KnockoutBounty == null ? null : TLConverter.PrepareDecimal(KnockoutBounty),
                bountyJackpotFee = TLConverter.PrepareDecimal(BountyJackpotFee),
                chipsPerPlayer = TLConverter.PrepareDecimal(ChipsPerPlayer),
                allowCash = AllowCash,
                allowTournamentMoney = AllowTournamentMoney,
                allowCompPoints = AllowCompPoints,
                allowTournamentTickets = AllowTournamentTickets,
                ticketsAutoregistration = TicketsSettings?.Autoregistration ?? false,
                ticketsAutoUsagePolicy = (int)(TicketsSettings?.AutoUsagePolicy ?? TicketAutoUsagePolicy.DoNotUse),
                ticketsUnregPolicy = (int)(TicketsSettings?.UnregPolicy ?? TicketUnregPolicy.Denied),
                guaranteedPrize = TLConverter.PrepareDecimal(GuaranteedPrize),
                bountyJackpotId = TLConverter.PrepareGuid(BountyJackpotId),
                knockoutType = TLConverter.PrepareGuid(KnockoutType),
                knockoutPercent = KnockoutPercent,
                moveBuyInToHouse = PrizePoolUsage == TournamentPrizePoolUsageType.House,
                buyInToMove = TLConverter.PrepareDecimal(BuyInToMove),
                pauseOnFinalTable = PauseOnFinalTable,
                descriptionForPauseOnFinalTable = DescriptionForPauseOnFinalTable,
                passwordType = TLConverter.PrepareGuid(PasswordType),
                password = Password,
                payoutTableId = TLConverter.PrepareGuid(PayoutTableId),
                payoutStructureType = PayoutStructureType == null
                    ? null
                    : TLConverter.PrepareGuid(new PayoutStructureTypeEnumConverter(constants.PayoutStructureTypes).CreateId(PayoutStructureType.Value)),
                rebuyPrizeFee = TLConverter.PrepareDecimal(RebuyPrizeFee),
                rebuyFee = TLConverter.PrepareDecimal(RebuyFee),
                rebuyChips = TLConverter.PrepareDecimal(RebuyChips),
                rebuyLevels = RebuyLevels,
                rebuyCount = RebuyCount,
                rebuyTimeOutSeconds = (int)RebuyTimeOut.TotalSeconds,
                rebuyForAllIn = RebuyForAllIn,
                denyRebuysInPrizes = DenyRebuysInPrizes,
                allowRebuyCash = AllowRebuyCash,
                allowRebuyTournamentMoney = AllowRebuyTournamentMoney,
                allowRebuyCompPoints = AllowRebuyCompPoints,
                remindParticipants = RemindParticipants,
                remindParticipantsPeriodMinutes = (int)RemindParticipantsPeriod.TotalMinutes,
                resultNotificationType = TLConverter.PrepareGuid(ResultNotificationType),
                resultNotificationPlaces = ResultNotificationPlaces,
                resultNotificationTemplateId = TLConverter.PrepareGuid(ResultNotificationTemplateId),
                gameName = GameName,
                liveTournamentPrizePool = TLConverter.PrepareDecimal(LiveTournamentPrizePool),
                breakScheduleType = TLConverter.PrepareGuid(BreakScheduleType),
                singleEntry = SingleEntry,
                reEntry = ReEntry,
                multiEntry = MultiEntry,
                addonPrizeFee = TLConverter.PrepareDecimal(AddonPrizeFee),
                addonFee = TLConverter.PrepareDecimal(AddonFee),
                addonChips = TLConverter.PrepareDecimal(AddonChips),
                lateRegistrationType = TLConverter.PrepareGuid(LateRegistrationType),
                shootout = Shootout,
                timeLimited = TimeLimited,
                dealMakingSettings = PokerWindfallSettingTransportConverter.CreateDealMakingTransport(DealMakingSettings),
                passwords = Passwords?.ToArray(),
                tags = Tags?.ToArray(),
                teenPattiGameParams = TeenPattiGameParams?.CreateTransport(),
                schedule = Schedule?.CreateTransport(),
                announcePeriodMinutes = (int)AnnouncePeriod.TotalMinutes,
                announceForFirst = AnnounceForFirst,
                completePeriodMinutes = (int)CompletePeriod.TotalMinutes,
                captions = Captions.Select(text => new TLocalizedText { languageCode = text.LanguageCode.Code, text = text.Text }).ToArray(),
                descriptions = Descriptions.Select(text => new TLocalizedText { languageCode = text.LanguageCode.Code, text = text.Text }).ToArray()
            };
        }

        /// <summary>
        /// A missing decimal reads as 0m, so a setting read from the server can't tell an absent
        /// amount from zero.
        /// </summary>
        private static decimal GetDecimal(TDecimal value)
        {
            return value == null ? 0m : TLConverter.GetDecimal(value);
        }
    }
}
