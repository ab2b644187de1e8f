/*
 * Base for webmaster revenue rows. When the transport carries a campaign, it is wrapped in a
 * BLCampaign, and the row exposes that campaign's name and affiliate account.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Common
{
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Users.Common;

    abstract class BLWebmasterRevenueBase : BLRevenueBase
    {
        protected readonly BLCampaign campaign;

        protected BLWebmasterRevenueBase(TAbstractWebmasterRevenue transport, IServer server) : base(transport, server)
        {
            // The BLCampaign constructor reads fields of its transport, so a row without a
            // campaign keeps campaign as null instead.
            if (transport.campaign != null)
            {
                this.campaign = new BLCampaign(transport.campaign, server);
            }
        }

        protected BLWebmasterRevenueBase()
        {
        }

        [CommonCategory]
        [DisplayText("Campaign name")]
        public string CampaignName => this.campaign?.Name;

        /// <summary>
        /// With no campaign or no webmaster this gives an empty string, while CampaignName gives
        /// null in the same case.
        /// </summary>
        [CommonCategory]
        [DisplayText("Affiliate")]
        public string WebmasterAccount => this.campaign?.Webmaster == null ? string.Empty : this.campaign.Webmaster.Account;
    }
}
