using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// One row of the payment systems list: its name and type name, logo, whether it is enabled,
    /// the sites where deposits and cashouts are on, and its currencies' codes.
    /// </summary>
    [Serializable]
    public class TPaymentSystemSettingsRow : TIdentifiableTransportObject
    {
        public string paymentSystemName;

        public string paymentSystemTypeName;

        public TFileStorageItem logo;

        public bool enabled;

        public string[] depositFaces;

        public string[] cashoutFaces;

        public string[] currencies;
    }

    /// <summary>
    /// The payment systems list's filter: a name mask.
    /// </summary>
    [Serializable]
    public class TPaymentSystemSettingsFilter : TBaseFilter
    {
        public string paymentSystemName;
    }

    /// <summary>
    /// One payment system's settings as the server keeps them: name, logo, state, what it
    /// supports, its currencies, its per-face settings, its payment means limits, and the e-mail
    /// template types it sends with the template chosen for each (templateIds, at the same index;
    /// null: none chosen).
    /// </summary>
    [Serializable]
    public class TPaymentSystemSettings : TIdentifiableTransportObject
    {
        public string paymentSystemName;

        public string paymentSystemTypeName;

        public TFileStorageItem logo;

        public bool enabled;

        public bool depositsAreSupported;

        public bool withdrawalsAreSupported;

        public TPaymentSystemFaceSettings[] faceSettings;

        public string[] availableCurrencies;

        public string[] enabledCurrencies;

        public bool cashoutRequiresDeposit;

        public TPaymentMeansLimits paymentMeansLimits;

        public TGuid[] templatesInfos;

        public TGuid[] templateIds;

        public bool failedDepositEmailTemplatesAreSupported;
    }

    /// <summary>
    /// A payment system's settings for one face (the default face has no name).
    /// </summary>
    [Serializable]
    public class TPaymentSystemFaceSettings : TBaseTransportObject
    {
        public string face;

        public bool isDefault;

        public bool depositsEnabled;

        public bool cashoutsEnabled;

        public TPaymentSystemProperty[] properties;
    }

    /// <summary>
    /// One named setting of a payment system: its value, the values it may take (none: free text)
    /// and whether it is a text of several lines.
    /// </summary>
    [Serializable]
    public class TPaymentSystemProperty : TBaseTransportObject
    {
        public string name;

        public string value;

        public string[] items;

        public bool multiline;
    }

    /// <summary>
    /// The limits on the payment means a player may keep; 0 for maxPaymentMeansPerPlayer: no limit.
    /// </summary>
    [Serializable]
    public class TPaymentMeansLimits : TBaseTransportObject
    {
        public bool forbidToModifyPaymentMeans;

        public bool forbidDuplicatedPaymentMeans;

        public long maxPaymentMeansPerPlayer;
    }
}
