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
}
