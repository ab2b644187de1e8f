/*
 * Base row of a Sit'n'Go settings list, read from a poker tournament settings transport. The
 * constructor copies plain fields and joins attribute and tag lists into comma-separated text. It
 * resolves the wallet's currency code from the session cache, formats buy-in, rebuy and add-on
 * costs as text, and converts the level length to a TimeSpan. The tournament type passed to the
 * base is chosen by the transport's runtime type.
 */
using System;
using System.ComponentModel;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.Report.SitNGo
{
    /// <summary>
    /// A row of a Sit'n'Go settings list: the setting's id, series, game, costs (in the wallet's
    /// currency), payout table, level length and how many times it was played. A Chinese poker
    /// row is of the Chinese tournament type.
    /// </summary>
    internal abstract class BLBaseSitNGoSettingReport : BLBaseTournamentSettingReport
    {
        protected BLBaseSitNGoSettingReport()
        {
        }

        protected BLBaseSitNGoSettingReport(TPokerTournamentSettings transport, IServer server)
            : base(transport, transport is TChinesePokerTournamentSettings ? TournamentType.Chinese : TournamentType.Poker, server)
        {
            SiNGoSettingId = transport.settingId;
            // Null when the setting has no series, otherwise the series guid's value.
            SeriesId = TLConverter.GetBaseGUID(transport.seriesId)?.Value;
            SeriesName = transport.seriesName;
            BountyJpName = transport.bountyJackpotName;
            // Lists are joined with ", ", so ["A", "B"] becomes "A, B"; a null list stays null and
            // an empty one gives an empty string.
            Attributes = transport.attributes == null ? null : string.Join(", ", transport.attributes);
            Tags = transport.tags == null ? null : string.Join(", ", transport.tags);
            var walletType = TLConverter.GetBaseGUID(transport.walletType);
            // Without a wallet type the currency is left null instead of being looked up.
            CurrencyCode = walletType == null ? null : SessionDataCache.Instance[server].GetWalletCurrencyCode(walletType);
            Game = transport.game;
            Seats = transport.seats;
            BuyInCostDetails = CostDetails(transport.buyIn, transport.fee);
            RebuyCostDetails = CostDetails(transport.rebuyCost, null);
            AddonCostDetails = CostDetails(transport.addonCost, null);
            // A missing guaranteed prize stays null, while missing chips per player below become
            // 0.
            GuaranteedPrize = transport.guaranteedPrize?.GetDecimal();
            PayoutTableName = transport.payoutTableName;
            // Minutes become a TimeSpan, so 15 gives 00:15:00.
            LevelLength = TimeSpan.FromMinutes(transport.levelLengthMinutes);
            MinPlayers = transport.minPlayers;
            ChipsPerPlayer = transport.chipsPerPlayer?.GetDecimal() ?? 0m;
            AccessRuleName = transport.accessRuleName;
            Played = transport.played;
        }

        [DisplayName("ID")]
        public int SiNGoSettingId { get; protected set; }

        [DisplayName("Series ID")]
        public string SeriesId { get; protected set; }

        [DisplayName("Series")]
        public string SeriesName { get; protected set; }

        [DisplayName("Bounty jackpot")]
        public string BountyJpName { get; protected set; }

        [DisplayName("Attributes")]
        public string Attributes { get; protected set; }

        [DisplayName("Tags")]
        public string Tags { get; protected set; }

        [DisplayName("Currency")]
        public string CurrencyCode { get; protected set; }

        [DisplayName("Game")]
        public string Game { get; protected set; }

        [DisplayName("Seats")]
        public int Seats { get; protected set; }

        /// <summary>
        /// The buy-in and the fee as "buy-in + fee"; empty when there is no buy-in.
        /// </summary>
        [DisplayName("Buy-in")]
        public string BuyInCostDetails { get; protected set; }

        [DisplayName("Rebuy")]
        public string RebuyCostDetails { get; protected set; }

        [DisplayName("Add-on")]
        public string AddonCostDetails { get; protected set; }

        [DisplayName("Guaranteed prize")]
        public decimal? GuaranteedPrize { get; protected set; }

        [DisplayName("Payout table")]
        public string PayoutTableName { get; protected set; }

        [DisplayName("Level length")]
        public TimeSpan LevelLength { get; protected set; }

        [DisplayName("Min players")]
        public int MinPlayers { get; protected set; }

        [DisplayName("Chips per player")]
        public decimal ChipsPerPlayer { get; protected set; }

        [DisplayName("Access rule")]
        public string AccessRuleName { get; protected set; }

        [DisplayName("Played")]
        public int Played { get; protected set; }

        /// <summary>
        /// Returns null when cost or its value is missing; otherwise each amount is printed with at
        /// most two decimals and no trailing zeros, so cost 10.50 with fee 1 gives "10.5 + 1", and
        /// cost 3 with no fee gives "3". Rebuy and add-on pass no fee, so they show the cost alone.
        /// </summary>
        private static string CostDetails(TDecimal cost, TDecimal fee)
        {
            if (cost?.value == null)
            {
                return null;
            }

            return fee?.value == null ? cost.GetDecimal().ToString("0.##") : cost.GetDecimal().ToString("0.##") + " + " + fee.GetDecimal().ToString("0.##");
        }
    }
}
