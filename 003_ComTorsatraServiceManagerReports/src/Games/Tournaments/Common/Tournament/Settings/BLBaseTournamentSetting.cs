using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.Text;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.View.Game.TeenPattiSettingMaximum;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Schedule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Tickets;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings
{
    /// <summary>
    /// A tournament setting as its editor changes it: buy-in and how it is paid, prizes, knockout,
    /// rebuys, password, reminders and result notices. The kinds of setting add their own parts.
    /// </summary>
    internal abstract class BLBaseTournamentSetting : IBizObjectVerificator
    {
        private readonly BLKnockoutTypes knockoutTypes;
        private readonly List<LocalizedHtmlText> captions = new List<LocalizedHtmlText>();
        private readonly List<LocalizedHtmlText> descriptions = new List<LocalizedHtmlText>();

        protected BLBaseTournamentSetting(BLConstants constants)
        {
            knockoutTypes = constants.KnockoutType;
            KnockoutType = knockoutTypes.None;
            PasswordType = constants.PasswordTypes.NoPassword;
            PrizePoolUsage = TournamentPrizePoolUsageType.Self;
        }

        public BLBaseGUID Guid { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The satellite series the setting belongs to; null for none.
        /// </summary>
        public BLBaseGUID SeriesId { get; set; }

        public TourneyTypes TourneyType { get; set; }

        public bool EnableNow { get; set; }

        public BLBaseGUID WalletId { get; set; }

        public PocketType? PocketType { get; set; }

        public decimal BuyIn { get; set; }

        public decimal Fee { get; set; }

        /// <summary>
        /// Null when the tournament has no knockout bounty.
        /// </summary>
        public decimal? KnockoutBounty { get; set; }

        public decimal BountyJackpotFee { get; set; }

        public decimal ChipsPerPlayer { get; set; }

        public bool AllowCash { get; set; }

        public bool AllowTournamentMoney { get; set; }

        public bool AllowCompPoints { get; set; }

        public bool AllowTournamentTickets { get; set; }

        public TicketsSettings TicketsSettings { get; set; }

        /// <summary>
        /// Zero when no prize pool is guaranteed.
        /// </summary>
        public decimal GuaranteedPrize { get; set; }

        public BLBaseGUID BountyJackpotId { get; set; }

        public BLBaseGUID KnockoutType { get; private set; }

        public int KnockoutPercent { get; private set; }

        public TournamentPrizePoolUsageType PrizePoolUsage { get; set; }

        public decimal BuyInToMove { get; set; }

        public bool PauseOnFinalTable { get; set; }

        public string DescriptionForPauseOnFinalTable { get; set; }

        public BLBaseGUID PasswordType { get; set; }

        public string Password { get; set; }

        public BLBaseGUID PayoutTableId { get; private set; }

        public PayoutStructureType? PayoutStructureType { get; private set; }

        /// <summary>
        /// Rebuys are on while a rebuy gives chips.
        /// </summary>
        public bool EnableRebuys => RebuyChips != decimal.Zero;

        public decimal RebuyPrizeFee { get; set; }

        public decimal RebuyFee { get; set; }

        public decimal RebuyChips { get; set; }

        public int RebuyLevels { get; set; }

        public int RebuyCount { get; set; }

        public TimeSpan RebuyTimeOut { get; set; }

        public bool RebuyForAllIn { get; set; }

        public bool DenyRebuysInPrizes { get; set; }

        public bool AllowRebuyCash { get; set; }

        public bool AllowRebuyTournamentMoney { get; set; }

        public bool AllowRebuyCompPoints { get; set; }

        public bool RemindParticipants { get; set; }

        public TimeSpan RemindParticipantsPeriod { get; set; }

        /// <summary>
        /// Null when no result notice is sent.
        /// </summary>
        public BLBaseGUID ResultNotificationType { get; set; }

        public int ResultNotificationPlaces { get; set; }

        public BLBaseGUID ResultNotificationTemplateId { get; set; }

        /// <summary>
        /// The name of the game the tournament is played in.
        /// </summary>
        public string GameName { get; set; }

        /// <summary>
        /// The prize pool a live (offline) tournament is played for.
        /// </summary>
        public decimal LiveTournamentPrizePool { get; set; }

        public BLBaseGUID BreakScheduleType { get; set; }

        /// <summary>
        /// A player enters once: no multi-entry and no re-entry.
        /// </summary>
        public bool SingleEntry { get; set; }

        /// <summary>
        /// A player knocked out may enter again.
        /// </summary>
        public bool ReEntry { get; set; }

        /// <summary>
        /// A player may enter more than once at a time.
        /// </summary>
        public bool MultiEntry { get; set; }

        /// <summary>
        /// The individual passwords of the starts; null for none.
        /// </summary>
        public IReadOnlyList<string> Passwords { get; set; }

        public IReadOnlyList<string> Tags { get; set; }

        /// <summary>
        /// The Teen Patti limits; null for other games.
        /// </summary>
        public TeenPattiGameParams TeenPattiGameParams { get; set; }

        /// <summary>
        /// When the tournament starts; a live tournament starts once.
        /// </summary>
        public BLBaseSchedule Schedule { get; set; }

        /// <summary>
        /// How long before its start the tournament is announced.
        /// </summary>
        public TimeSpan AnnouncePeriod { get; set; }

        /// <summary>
        /// Announced at once rather than AnnouncePeriod before the start.
        /// </summary>
        public bool AnnounceForFirst { get; set; }

        /// <summary>
        /// How long a completed tournament is still shown.
        /// </summary>
        public TimeSpan CompletePeriod { get; set; }

        /// <summary>
        /// The status of a stored setting as the satellite series shows it; null for a new one.
        /// </summary>
        public TourneySettingStatus? Status { get; set; }

        /// <summary>
        /// The kind of the setting's payout table; null while it has none.
        /// </summary>
        public PayoutStructureType? PayoutTableType => PayoutStructureType;

        /// <summary>
        /// Whether the tournament ends at a set time.
        /// </summary>
        public bool TimeLimited { get; set; }

        /// <summary>
        /// The fewest players the tournament starts with.
        /// </summary>
        public int MinPlayers { get; set; }

        public decimal AddonPrizeFee { get; set; }

        public decimal AddonFee { get; set; }

        public decimal AddonChips { get; set; }

        /// <summary>
        /// The kind of late registration; null for none.
        /// </summary>
        public BLBaseGUID LateRegistrationType { get; set; }

        public bool Shootout { get; set; }

        public bool Anonymous { get; set; }

        public Poker.Settings.Common.BLDealMakingSettings DealMakingSettings { get; set; } = new Poker.Settings.Common.BLDealMakingSettings();

        /// <summary>
        /// The tournament's name in each language it has one in.
        /// </summary>
        public IReadOnlyList<LocalizedHtmlText> Captions => captions;

        /// <summary>
        /// The tournament's description in each language it has one in.
        /// </summary>
        public IReadOnlyList<LocalizedHtmlText> Descriptions => descriptions;

        /// <summary>
        /// The buy-in with all its fees.
        /// </summary>
        public decimal TotalCost => BuyIn + Fee + KnockoutBounty.GetValueOrDefault() + BountyJackpotFee;

        /// <summary>
        /// Turns knockout on with the given kind and the percent of a bounty paid at once.
        /// </summary>
        public void SetKnockoutPercent(BLBaseGUID knockoutType, int knockoutPercent)
        {
            KnockoutType = knockoutType;
            KnockoutPercent = knockoutPercent;
        }

        public void DisableKnockout()
        {
            KnockoutType = knockoutTypes.None;
            KnockoutPercent = 0;
        }

        public void SetPayoutTable(PayoutStructureType payoutStructureType, BLBaseGUID payoutTableId)
        {
            PayoutStructureType = payoutStructureType;
            PayoutTableId = payoutTableId;
        }

        public void SetSingleEntry()
        {
            SingleEntry = true;
        }

        /// <summary>
        /// Puts the name in the language in place of the one it had (an empty one too).
        /// </summary>
        public void SetCaption(LanguageCode languageCode, string text)
        {
            SetText(captions, languageCode, text);
        }

        /// <summary>
        /// Puts the description in the language in place of the one it had (an empty one too).
        /// </summary>
        public void SetDescription(LanguageCode languageCode, string text)
        {
            SetText(descriptions, languageCode, text);
        }

        /// <summary>
        /// Names the setting by its caption in the first language that has one, in the order the
        /// captions were set.
        /// </summary>
        public void SetNameFromCaptions()
        {
            Name = captions.Select(text => text.Text?.Trim()).FirstOrDefault(text => !string.IsNullOrEmpty(text));
        }

        private static void SetText(List<LocalizedHtmlText> texts, LanguageCode languageCode, string text)
        {
            texts.RemoveAll(item => item.LanguageCode.Equals(languageCode));
            texts.Add(new LocalizedHtmlText(languageCode, text));
        }

        /// <summary>
        /// The mistakes that keep the setting from being saved, one text each: a setting is played in
        /// a game and pays out by a payout table.
        /// </summary>
        public virtual ICollection<string> Verify()
        {
            var errors = new List<string>();
            if (string.IsNullOrEmpty(GameName))
            {
                errors.Add("Game must be set");
            }

            if (PayoutTableId == null)
            {
                errors.Add("Payout table must be set");
            }

            return errors;
        }
    }
}
