namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Webmaster.PersonalInfo
{
    using System;
    using BaseUI;
    using BizLogic;
    using TransportLayer;
    using Base;
    using Com.Torsatra.ServiceManager.Reports.Common;
    using Com.Torsatra.ServiceManager.Reports.Common.Languages;
    using ReportsBase.Selectors;
    using Reports.Common;
    using Users.Common;
    using Webmaster.Common;

    /// <summary>
    /// Represents webmaster personal data
    /// </summary>
    [ClassVersion("1.10")]
    class BLWebmasterPersonal : BLReportBaseEditable<TWebmasterPersonal>
    {
        /// <summary>
        /// Webmaster account
        /// </summary>
        private readonly BLWebmaster webmaster;

        /// <summary>
        /// Promo campaign
        /// </summary>
        private readonly BLCampaign refCampaign;
        /// <summary>
        /// The value is never shown or edited, only carried back unchanged in ConverToTransport so
        /// a save keeps it.
        /// </summary>
        private readonly string dnpAccount;

        /// <summary>
        /// Default constructor
        /// </summary>
        /// <param name="info">webmaster information</param>
        /// <param name="server">server</param>
        public BLWebmasterPersonal(TWebmasterPersonal info, IServer server) : base(info, server)
        {
            // The converted webmaster may be null. GetCaption and ConverToTransport allow for that.
            this.webmaster = TLConverter.GetWebmaster(info.webmaster, server);
            // An affiliate may have no referral campaign. The three campaign properties then read
            // as empty or null and ignore writes.
            if (info.refCampaign != null)
            {
                this.refCampaign = new BLCampaign(info.refCampaign, server);
            }

            this.FirstName = info.firstName;
            this.LastName = info.lastName;
            this.Password = info.password;
            this.Phone = info.phone;
            this.Email = info.email;
            this.Address = info.address;
            this.City = info.city;
            this.State = info.state;
            this.ZipCode = info.zipcode;
            this.Company = info.company;
            this.IP = info.ip;
            this.dnpAccount = info.dnpAccount;
            this.Country = TLConverter.GetTypesSelector("SYNTH_COUNTRIES",server, info.country);
            // The transport language is turned into a code before lookup, and the final false
            // argument matches the new-affiliate constructor.
            this.Language = TLConverter.GetTypesSelector("SYNTH_LANGUAGES", server,
                info.language.Create(), false);
        }

        /// <summary>
        /// Constructor for creating a new affiliate
        /// </summary>
        protected BLWebmasterPersonal(IServer server) : base(server)
        {
            // A new affiliate gets a fresh webmaster, and its campaign is linked to that same
            // instance, so the login typed on the form is the campaign's owner.
            this.webmaster = new BLWebmaster(server);
            this.refCampaign = new BLCampaign(this.webmaster, server);
            var sessionData = SessionDataCache.Instance[server];
            // Country and language come from the session options. Passing true here matches the
            // flag the campaign type uses for new items.
            this.Country = TLConverter.GetTypesSelector("SYNTH_COUNTRIES", server, sessionData.Options.DefaultCountryId, true);
            this.Language = TLConverter.GetTypesSelector("SYNTH_LANGUAGES", server, sessionData.Options.DefaultLanguageCode, false);
        }

        /// <summary>
        /// Base constructor
        /// </summary>
        protected BLWebmasterPersonal()
        {
        }

        /// <summary>
        /// Gets or sets an affiliate login
        /// </summary>
        [DescriptionText("Please use ONLY english letters, digits and punctuation marks")]
        [CommonCategory]
        [DisplayText("Login name")]
        [EditMaskString(EditMaskKeys.AlphaNumericNoSpace)]
        [Required]
        public string Login
        {
            get
            {
                // With no webmaster, reads return an empty string and writes are dropped without
                // notice.
                return this.webmaster == null ? string.Empty : this.webmaster.IdentifyName;
            }

            set
            {
                if (this.webmaster != null)
                {
                    this.webmaster.IdentifyName = value;
                }
            }
        }

        /// <summary>
        /// Gets an affiliate login
        /// </summary>
        [CommonCategory]
        [DisplayText("Affiliate")]
        public string LoginReadonly => this.Login;

        /// <summary>
        /// Gets or sets a promo campaign name
        /// </summary>
        [DescriptionText("Please use ONLY english letters, digits and punctuation marks")]
        [OrderedCategory("Campaign info", 6)]
        [DisplayText("Campaign name")]
        [ASCII]
        [Required]
        [EditMaskString(EditMaskKeys.AlphaNumeric)]
        public string RefCampaign
        {
            get
            {
                // RefCampaign, RefCampaignType and Url all write through to the campaign object,
                // so they are saved as part of refCampaign rather than as fields of their own.
                return this.refCampaign == null ? string.Empty : this.refCampaign.Name;
            }

            set
            {
                if (this.refCampaign != null)
                {
                    this.refCampaign.Name = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a promo campaign type
        /// </summary>
        [OrderedCategory("Campaign info", 6)]
        [DisplayText("Campaign type")]
        public TypesSelector RefCampaignType
        {
            get
            {
                return this.refCampaign?.CampaignType;
            }

            set
            {
                if (this.refCampaign != null)
                {
                    this.refCampaign.CampaignType = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a URL of webpage of campaign
        /// </summary>
        [OrderedCategory("Campaign info", 6)]
        [DisplayText("Website URL")]
        [EditMaskString(EditMaskKeys.Url)]
        public string Url
        {
            get
            {
                return this.refCampaign == null ? string.Empty : this.refCampaign.URL;
            }

            set
            {
                if (this.refCampaign != null)
                {
                    this.refCampaign.URL = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets a first name 
        /// </summary>
        [CommonCategory]
        [DisplayText("First name")]
        [EditMaskString(EditMaskKeys.Letters)]
        public string FirstName { get; set; }

        /// <summary>
        /// Gets or sets a last name 
        /// </summary>
        [CommonCategory]
        [DisplayText("Last name")]
        [EditMaskString(EditMaskKeys.Letters)]
        public string LastName { get; set; }

        /// <summary>
        /// Gets or sets a company name
        /// </summary>
        [CommonCategory]
        [DisplayText("Company")]
        public string Company { get; set; }

        /// <summary>
        /// Gets an affiliate IP
        /// </summary>
        [CommonCategory]
        [DisplayText("IP address")]
        public string IP { get; }

        /// <summary>
        /// Gets or sets an affiliate account password
        /// </summary>
        [DescriptionText("Please use ONLY english letters, digits and punctuation marks")]
        [CommonCategory]
        [DisplayText("Password")]
        [EditMaskString(EditMaskKeys.Password)]
        [Required]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets an affiliate phone number
        /// </summary>
        [DescriptionText("Affiliate phone number")]
        [CommonCategory]
        [DisplayText("Phone number")]
        [EditMaskString(EditMaskKeys.Phone)]
        public string Phone { get; set; }

        /// <summary>
        /// Gets or sets an affiliate email
        /// </summary>
        [DescriptionText("Affiliate email address")]
        [CommonCategory]
        [DisplayText("Email")]
        [EditMaskString(EditMaskKeys.Email)]
        [Required]
        public string Email { get; set; }

        /// <summary>
        /// Gets or sets a street name and number
        /// </summary>
        [DescriptionText("Affiliate address")]
        [CommonCategory]
        [DisplayText("Address")]
        [EditMaskString(EditMaskKeys.Address)]
        public string Address { get; set; }

        /// <summary>
        /// Gets or sets a city
        /// </summary>
        [DescriptionText("Affiliate city")]
        [CommonCategory]
        [DisplayText("City")]
        [EditMaskString(EditMaskKeys.City)]
        public string City { get; set; }

        /// <summary>
        /// Gets or sets a state
        /// </summary>
        [DescriptionText("Affiliate state")]
        [CommonCategory]
        [DisplayText("State")]
        [EditMaskString(EditMaskKeys.State)]
        public string State { get; set; }

        /// <summary>
        /// Gets or sets a zip code
        /// </summary>
        [DescriptionText("Affiliate ZIP/postal code code")]
        [CommonCategory]
        [DisplayText("ZIP/Postal code")]
        [EditMaskString(EditMaskKeys.PostalCode)]
        public string ZipCode { get; set; }

        /// <summary>
        /// Gets or sets a country
        /// </summary>
        [DescriptionText("Affiliate country")]
        [CommonCategory]
        [DisplayText("Country")]
        public TypesSelector Country { get; set; }

        /// <summary>
        /// Gets or sets a preferred language
        /// </summary>
        [CommonCategory]
        [DisplayText("Language")]
        public TypesSelector Language { get; set; }

        /// <summary>
        /// Gets a preferred language
        /// </summary>
        [CommonCategory]
        [DisplayText("Language")]
        public TypesSelector LanguageReadonly => this.Language;

        /// <summary>
        /// Returns the caption of business logic object
        /// </summary>
        /// <returns>Caption</returns>
        public override string GetCaption()
        {
            // The caption is delegated to the webmaster and is empty if the loaded transport had
            // none.
            return this.webmaster == null ? string.Empty : this.webmaster.GetCaption();
        }

        /// <summary>
        /// Convert BaseDAL object to TLType
        /// </summary>
        /// <returns>object of TLType</returns>
        protected override TWebmasterPersonal ConverToTransport()
        {
            // IP and dnpAccount have no setters. They come back exactly as loaded, or null for a
            // new affiliate.
            var result = new TWebmasterPersonal
            {
                webmaster = this.webmaster?.CreateTransport(), 
                firstName = this.FirstName,
                lastName = this.LastName,
                dnpAccount = this.dnpAccount,
                password = this.Password,
                phone = this.Phone,
                email = this.Email,
                address = this.Address,
                city = this.City,
                state = this.State,
                zipcode = this.ZipCode,
                country = TLConverter.PrepareSelected(this.Country),
                company = this.Company,
                ip = this.IP,
                language = TLConverter.PrepareSelected<LanguageCode>(this.Language).ConvertToTransport()
            };
            // The campaign is only attached when one exists, so an affiliate loaded without a
            // campaign is saved without one.
            if (this.refCampaign != null)
            {
                result.refCampaign = this.refCampaign.CreateTransport();
            }

            return result;
        }

        /// <summary>
        /// Get names of properties in order to be appeared default in ui view.
        /// </summary>
        /// <returns>List of name of properties</returns>
        public override string[] GetOrderProperties()
        {
            // This is the view for an existing affiliate. It uses the read-only login and language
            // copies and leaves out the password and campaign fields.
            return new[]
                {
                    "LoginReadonly", "FirstName", "LastName",
                    "Phone", "Email", "Address",
                    "City", "State", "ZipCode",
                    "Country", "IP",
                    "LanguageReadonly"
                };
        }
    }
}
