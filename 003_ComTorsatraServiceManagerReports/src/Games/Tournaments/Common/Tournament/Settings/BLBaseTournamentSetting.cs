using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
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

        /// <summary>
        /// The mistakes that keep the setting from being saved, one text each: a setting pays out by
        /// a payout table.
        /// </summary>
        public virtual ICollection<string> Verify()
        {
            var errors = new List<string>();
            if (PayoutTableId == null)
            {
                errors.Add("Payout table must be set");
            }

            return errors;
        }
    }
}
