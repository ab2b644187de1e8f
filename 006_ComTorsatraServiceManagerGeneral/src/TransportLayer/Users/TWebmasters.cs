using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A promo campaign of an affiliate: name, type, website and start date.
    /// </summary>
    [Serializable]
    public class TCampaign : TIdentifiableTransportObject
    {
        public string name;

        public string url;

        public DateTime? startDate;

        public TGuid type;

        public TWebmaster webMaster;
    }

    /// <summary>
    /// An affiliate's personal data, with the campaign he registered with.
    /// </summary>
    [Serializable]
    public class TWebmasterPersonal : TIdentifiableTransportObject
    {
        public TWebmaster webmaster;

        public TCampaign refCampaign;

        public string firstName;

        public string lastName;

        public string password;

        public string phone;

        public string email;

        public string address;

        public string city;

        public string state;

        public string zipcode;

        public string company;

        public string ip;

        public string dnpAccount;

        public TGuid country;

        public TLanguageCode language;
    }

    /// <summary>
    /// A language by its code.
    /// </summary>
    [Serializable]
    public class TLanguageCode : TBaseTransportObject
    {
        public string code;
    }

    /// <summary>
    /// The base of an affiliate's revenue rows: the campaign the revenue came through.
    /// </summary>
    [Serializable]
    public class TAbstractWebmasterRevenue : TIdentifiableTransportObject
    {
        public TCampaign campaign;
    }

    /// <summary>
    /// A chargeback of a player that an affiliate brought: amount and date.
    /// </summary>
    [Serializable]
    public class TWebmasterChargeback : TIdentifiableTransportObject
    {
        public TWebmaster webmaster;

        public TPlayer player;

        public TMoney amount;

        public DateTime? date;
    }

    /// <summary>
    /// The filter of an affiliate's chargebacks; webmasters narrows it to the affiliates'.
    /// </summary>
    [Serializable]
    public class TWebmasterChargebacksFilter : TBaseFilter
    {
        public TGuid[] webmasters;
    }

    /// <summary>
    /// An affiliate's summary: the account, name, balance and the adjustments made.
    /// </summary>
    [Serializable]
    public class TWebmasterSummaryInfo : TIdentifiableTransportObject
    {
        public TWebmaster webmaster;

        public string fullName;

        public TMoney balance;

        public TMoney adjustments;
    }

    /// <summary>
    /// The affiliates' summary report's filter: a login mask.
    /// </summary>
    [Serializable]
    public class TWebmasterSummaryInfoFilter : TBaseFilter
    {
        public string login;

        public TGuid[] webmasters;
    }

    /// <summary>
    /// A revenue adjustment of an affiliate: who made it, amount, comment and date.
    /// </summary>
    [Serializable]
    public class TAccAffAdjustment : TIdentifiableTransportObject
    {
        public TWebmaster webmaster;

        public TMoney amount;

        public string comment;

        public string initiator;

        public DateTime? date;
    }

    /// <summary>
    /// The affiliates' adjustments report's filter; webmasters narrows it to the affiliates'.
    /// </summary>
    [Serializable]
    public class TAccAffAdjustmentsFilter : TBaseFilter
    {
        public TGuid[] webmasters;
    }

    /// <summary>
    /// The promo campaigns' filter; webmasters narrows it to the affiliates'.
    /// </summary>
    [Serializable]
    public class TCampaignsFilter : TBaseFilter
    {
        public TGuid[] webmasters;
    }

    /// <summary>
    /// The affiliates' personal data filter; webmasters narrows it to the affiliates'.
    /// </summary>
    [Serializable]
    public class TWebmasterPersonalFilter : TBaseFilter
    {
        public TGuid[] webmasters;
    }
}
