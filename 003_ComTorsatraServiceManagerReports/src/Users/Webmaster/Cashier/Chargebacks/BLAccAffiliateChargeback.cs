namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Cashier.Chargebacks
{
    using System;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Com.Torsatra.ServiceManager.Reports.Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink;
    using Reports.Common;
    using Registrators;

    /// <summary>
    /// Information about affiliate chargeback
    /// </summary>
    [Serializable]
    [ClassVersion("1.5")]
    class BLAccAffiliateChargeback : BLReportBase
    {
        /// <summary>
        /// Player, who were involved in chargeback
        /// </summary>
        private readonly Users.Common.BLPlayer player;

        /// <summary>
        /// Webmaster, who were involved in chargeback
        /// </summary>
        private readonly Users.Common.BLWebmaster webmaster;

        /// <summary>
        /// Base constructor
        /// </summary>
        protected BLAccAffiliateChargeback()
        {
        }

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="chargeback"> Chargeback Information from server</param>
        /// <param name="server">server</param>
        protected BLAccAffiliateChargeback(TWebmasterChargeback chargeback, IServer server)
            : base(chargeback, server)
        {
            // The webmaster converted here may be null. WebmasterAccount checks for that before
            // building its link.
            this.webmaster = TLConverter.GetWebmaster(chargeback.webmaster, server);
            // The player is not null-checked. ShortId and PlayerInfo both dereference it, so a
            // chargeback without a player fails when those properties are read.
            this.player = TLConverter.GetPlayer(chargeback.player, server);
            // The second argument to GetMoney is passed as false for every chargeback amount.
            this.ChargebackAmount = TLConverter.GetMoney(chargeback.amount, false);
            this.ChargebackDate = TLConverterBase.GetDateTime(chargeback.date);
        }

        /// <summary>
        /// Gets a webmaster account
        /// </summary>
        [CommonCategory]
        [DisplayText("Affiliate")]
        [ShowLinkButton]
        public AffiliateExplorerLink WebmasterAccount => this.webmaster == null ? null : new AffiliateExplorerLink(this.webmaster, this.webmaster.IdentifyName);

        /// <summary>
        /// Gets a chargeback amount
        /// </summary>
        [CommonCategory]
        [DisplayText("Chargeback amount")]
        [EditMaskString(EditMaskKeys.Currency)]
        public Money ChargebackAmount { get; }

        /// <summary>
        /// Gets a chargeback date
        /// </summary>
        [CommonCategory]
        [DisplayText("Chargeback date")]
        [DisplayFormatString("G")]
        public DateTime ChargebackDate { get; }

        /// <summary>
        /// Gets a short ID of player
        /// </summary>
        [CommonCategory]
        [DisplayText("Short ID")]
        [Feature(FeatureKeys.SHORT_ID)]
        public ShortId ShortId => this.player.ShortId;

        /// <summary>
        /// Gets a player account
        /// </summary>
        [CommonCategory]
        [DisplayText("Player")]
        [ShowLinkButton]
        public PlayerExplorerLink PlayerInfo => new PlayerExplorerLink(this.player, this.player.IdentifyName);

        /// <summary>
        /// Return name of default explorer component, which be shown on application startup
        /// </summary>
        public override string DefaultExplorer => "PlayerInfo";

        /// <summary>
        /// Returns the caption of business logic object
        /// </summary>
        /// <returns>Caption</returns>
        public override string GetCaption()
        {
            // The caption is fixed, so every chargeback row gets the same title whatever player it
            // belongs to.
            return "Player Chargeback";
        }

        /// <summary>
        /// Get names of properties in order to be appeared default in ui view.
        /// </summary>
        /// <returns>List of name of properties</returns>
        public override string[] GetOrderProperties()
        {
            // These strings must match the property names above exactly. A renamed property
            // silently drops out of the default view.
            return new[]
                {
                    "WebmasterAccount", "ChargebackAmount", "ChargebackDate", "ShortId", "PlayerInfo"
                };
        }
    }
}
