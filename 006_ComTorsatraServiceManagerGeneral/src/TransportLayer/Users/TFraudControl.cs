using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The server's suspicion settings: whether players are checked against the black list, and
    /// the largest ratio of payout to bet before a player is suspected.
    /// </summary>
    [Serializable]
    public class TSuspicionSettings : TIdentifiableTransportObject
    {
        public bool checkUserInBlackList;

        public TDecimal maxRatio;
    }

    /// <summary>
    /// The filter of the suspicion settings report, which has its one row.
    /// </summary>
    [Serializable]
    public class TSuspicionSettingsFilter : TBaseFilter
    {
    }
}

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// How long the results of one type of Iovation (device reputation) check are cached.
    /// </summary>
    [Serializable]
    public class TIovationCachingSettings : TBaseTransportObject
    {
        public bool enabled;

        public long expiration;

        public TGuid resultType;
    }

    /// <summary>
    /// The server's Iovation settings: the service's address and subscriber, the rules, the
    /// results that deny a player, caching, and whether a certificate and key are set.
    /// </summary>
    [Serializable]
    public class TIovationSettings : TIdentifiableTransportObject
    {
        public bool checkEnabled;

        public string url;

        public string subscriberId;

        public string subscriberAccount;

        public string subscriberPasscode;

        public string rulesetName;

        public TGuid[] denialResults;

        public TIovationCachingSettings[] cachingSettings;

        public bool certificateIsSpecified;

        public DateTime? certificateNotAfter;

        public bool privateKeyIsSpecified;
    }

    /// <summary>
    /// New Iovation settings; a certificate or key left null keeps the one set.
    /// </summary>
    [Serializable]
    public class TIovationSettingsArgs : TBaseTransportObject
    {
        public bool checkEnabled;

        public string url;

        public string subscriberId;

        public string subscriberAccount;

        public string subscriberPasscode;

        public string rulesetName;

        public TGuid[] denialResults;

        public TIovationCachingSettings[] cachingSettings;

        public byte[] certificate;

        public byte[] privateKey;
    }

    /// <summary>
    /// The filter of the Iovation settings report, which has the server's one row.
    /// </summary>
    [Serializable]
    public class TIovationSettingsFilter : TBaseFilter
    {
    }
}
