/*
 * Maps one TReferredPlayer transport row of the Referred Players report into read-only display
 * properties: the player's account, the promo code and promotions text, the referral time, the
 * referred player as an explorer link with its status, and the bonuses of both sides as summable
 * values. Every value is set once in the transport constructor, and GetOrderProperties fixes the
 * column order.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.BonusReward;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Referring.ReferredPlayers
{
    [ClassVersion("1.6")]
    internal class BLReferredPlayer : BLReportBase
    {
        #region Constructors

        /// <summary>
        /// Leaves every property at its default value; nothing in this class sets them afterwards.
        /// </summary>
        protected BLReferredPlayer()
        {
        }

        protected BLReferredPlayer(TReferredPlayer transport, IServer server) : base(transport, server)
        {
            // Only the Account of the resolved player is kept, as a string.
            var player = TLConverter.GetPlayer(transport.player, server);
            Player = player.Account;
            PromoCodeName = transport.promoCodeName;
            Promotions = transport.promotions;
            Referred = transport.referred.GetDateTime();
            ReferredBonus = BonusRewardTransportConverter.GetBonusRewardSummableValues(transport.referredBonus, server);

            // The referred player's public info is resolved once and feeds both the explorer link
            // and the status column.
            var publicPlayer = TLConverter.GetPublicPlayerInfo(transport.referredPlayer, server);
            ReferredPlayer = new PlayerExplorerLink(publicPlayer, true);
            // Status is built from the status id and reactivation date together with Constants and
            // ServerDictionaries.
            PlayerStatus = new PlayerStatusInfo(publicPlayer.StatusId, publicPlayer.ReactivationDate, true, Constants,
                ServerDictionaries);
            ReferrerBonus =
                BonusRewardTransportConverter.GetBonusRewardSummableValues(transport.referrerBonus, server);
        }

        #endregion

        #region Properties

        [CommonCategory]
        [DisplayText("Player")]
        public string Player { get; }

        /// <summary>
        /// Tagged with the PROMOTIONAL_CODES feature key, unlike the other columns.
        /// </summary>
        [CommonCategory]
        [DisplayText("Promotional code")]
        [Feature(FeatureKeys.PROMOTIONAL_CODES)]
        public string PromoCodeName { get; }

        [CommonCategory]
        [DisplayText("Promotions")]
        [MemoString]
        public string Promotions { get; }

        [CommonCategory]
        [DisplayText("Referred")]
        public DateTime Referred { get; }

        [CommonCategory]
        [DisplayText("Referred player bonuses")]
        public SummableValues<BLBonusReward> ReferredBonus { get; }

        [CommonCategory]
        [DisplayText("Referred player")]
        [ShowLinkButton]
        public PlayerExplorerLink ReferredPlayer { get; }

        [CommonCategory]
        [DisplayText("Referred player status")]
        public PlayerStatusInfo PlayerStatus { get; }

        [CommonCategory]
        [DisplayText("Referrer bonuses")]
        public SummableValues<BLBonusReward> ReferrerBonus { get; }

        #endregion

        #region Methods

        public override string GetCaption()
            => "Referred Players";

        /// <summary>
        /// Column order differs from declaration order: Player and ReferredPlayer come first and
        /// PromoCodeName last.
        /// </summary>
        public override string[] GetOrderProperties()
            => new[]
            {
                nameof(Player),
                nameof(ReferredPlayer),
                nameof(Referred),
                nameof(PlayerStatus),
                nameof(Promotions),
                nameof(ReferrerBonus),
                nameof(ReferredBonus),
                nameof(PromoCodeName)
            };

        #endregion
    }
}
