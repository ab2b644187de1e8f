namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.Common
{
    using System;
    using System.Collections.Generic;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Base;
    using Helpers;
    using ReportsBase;
    using ReportsBase.Selectors;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Reports.Common;
    using Properties;
    using Utils;

    /// <summary>
    /// Promo campaign
    /// </summary>
    [Serializable]
    [ClassVersion("1.3")]
    class BLCampaign : BLReportBaseEditable<TCampaign>, ICollectionItem
    {
        /// <summary>
        /// Campaign name
        /// </summary>
        private string name;

        /// <summary>
        /// Campaign URL
        /// </summary>
        private string url;

        /// <summary>
        /// Campaign start date
        /// </summary>
        private DateTime startDate;

        /// <summary>
        /// Campaign  type
        /// </summary>
        private TypesSelector campaignTypeSelector;

        /// <summary>
        /// Webmaster account
        /// </summary>
        private readonly Users.Common.BLWebmaster webmaster;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="campaign">Campaign transport</param>
        /// <param name="server">server</param>
        public BLCampaign(TCampaign campaign, IServer server) : base(campaign, server)
        {
            // The webmaster may be null here; ConverToTransport allows for that.
            this.webmaster = TLConverter.GetWebmaster(campaign.webMaster, server);
            this.name = campaign.name;
            this.url = campaign.url;
            this.startDate = TLConverterBase.GetDateTime(campaign.startDate);
            // The types list name must match the list used by the new-campaign constructor, or
            // loaded and new campaigns offer different choices.
            this.campaignTypeSelector = TLConverter.GetTypesSelector("DYID_CAMPAIGN_PROGRAMM", server, campaign.type);
        }

        /// <summary>
        /// Constructor for creating a new campaign
        /// </summary>
        /// <param name="master">Webmaster</param>
        /// <param name="server">Server</param>
        public BLCampaign(Users.Common.BLWebmaster master, IServer server) : base(server)
        {
            this.webmaster = master;
            // A new campaign starts on today's date in UTC. StartDate has no setter, so this value
            // is the only one a new campaign can have.
            this.startDate = TimeZoneManager.Instance.GetUtcToday();
            // The final true argument is only passed for new campaigns. Loaded campaigns use the
            // transport's type instead.
            this.campaignTypeSelector = TLConverter.GetTypesSelector("DYID_CAMPAIGN_PROGRAMM", server, true);
        }

        /// <summary>
        /// Base constructor
        /// </summary>
        protected BLCampaign()
        {
        }

        /// <summary>
        /// Gets or sets a campaign name
        /// </summary>
        [DescriptionText("Please use ONLY english letters, digits and punctuation marks")]
        [CommonCategory]
        [DisplayText("Campaign name")]
        [Required]
        [ASCII]
        [EditMaskString(EditMaskKeys.AlphaNumeric)]
        public string Name
        {
            get
            {
                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets or sets an url of webpage
        /// </summary>
        [CommonCategory]
        [DisplayText("URL")]
        [EditMaskString(EditMaskKeys.Url)]
        public string URL
        {
            get
            {
                return this.url;
            }

            set
            {
                this.url = value;
            }
        }

        /// <summary>
        /// Gets a campaign start date
        /// </summary>
        [DescriptionText("Campaign start date")]
        [CommonCategory]
        [DisplayText("Start date")]
        public DateTime StartDate
        {
            get
            {
                return this.startDate;
            }
        }

        /// <summary>
        /// Gets or sets a campaign type
        /// </summary>
        [CommonCategory]
        [DisplayText("Campaign type")]
        public TypesSelector CampaignType
        {
            get
            {
                return this.campaignTypeSelector;
            }

            set
            {
                this.campaignTypeSelector = value;
            }
        }

        /// <summary>
        /// Gets a webmaster account
        /// </summary>
        public Users.Common.BLWebmaster Webmaster => this.webmaster;

        /// <summary>
        /// Convert object to TLType
        /// </summary>
        /// <returns>object of TLType</returns>
        protected override TCampaign ConverToTransport()
        {
            // The transport is rebuilt from the current fields on each save. Edits made through
            // Name, URL or CampaignType go straight into it.
            return new TCampaign
            {
                name = this.name,
                url = this.url,
                startDate = this.startDate,
                webMaster = this.webmaster?.CreateTransport(),
                type = TLConverter.PrepareSelected(this.campaignTypeSelector)
            };
        }

        /// <summary>
        /// Data validation.
        /// </summary>
        /// <returns>error messages</returns>
        public override ICollection<string> Verify()
        {
            ICollection<string> result = new List<string>();
            // Only the name is checked here, and a whitespace-only name counts as empty. The URL
            // and the type are not validated.
            if (StringUtils.IsTrimmedEmptyString(this.name))
            {
                result.Add(Resources.W_NEW_CAMPAIGN_NAME_NULL);
            }

            return result;
        }

        /// <summary>
        /// Gets a guid of campaign
        /// </summary>
        BLBaseGUID ICollectionItem.Guid => base.Guid;

        /// <summary>
        /// Gets a description of campaign
        /// </summary>
        /// <returns>description</returns>
        string ICollectionItem.GetDescription()
        {
            // The type selector's text is interpolated directly. A null type gives a name followed
            // by "()".
            var campaignType = this.CampaignType;
            return $"{this.name} ({campaignType})";
        }

        /// <summary>
        /// Returns the caption of business logic object
        /// </summary>
        /// <returns>Caption</returns>
        public override string GetCaption()
        {
            // A new campaign with no name yet gets the caption "Campaign " with nothing after it.
            return "Campaign " + this.Name;
        }

        /// <summary>
        /// Get names of properties in order to be appeared default in ui view.
        /// </summary>
        /// <returns>List of name of properties</returns>
        public override string[] GetOrderProperties()
        {
            return new[]
                {
                    "Name", "CampaignType", "URL", "StartDate"
                };
        }
    }
}
