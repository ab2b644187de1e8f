using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// One row of the promotional code list: the code, who made it and for which affiliate, its
    /// status and what it gives, how it may be used and its limits (as text), and how often it was
    /// used.
    /// </summary>
    [Serializable]
    public class TPromoCodeListItem : TIdentifiableTransportObject
    {
        public string name;

        public bool active;

        public TGuid affiliate;

        public string affiliateLogin;

        public string creatorLogin;

        public DateTime? creationDate;

        public DateTime? statusChangeDate;

        public string rewardMemo;

        public string usageTypeMemo;

        public string limitsMemo;

        public long usageNumber;
    }

    /// <summary>
    /// The promotional code list's filter: a part of the code's name, and the affiliates the codes
    /// are tied to (none: all codes).
    /// </summary>
    [Serializable]
    public class TPromoCodeListFilter : TBaseFilter
    {
        public string name;

        public TGuid[] affiliate;
    }
}
