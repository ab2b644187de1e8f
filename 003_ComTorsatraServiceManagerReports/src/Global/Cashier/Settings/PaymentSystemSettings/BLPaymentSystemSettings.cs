using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Currencies;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    /// <summary>
    /// One payment system's settings as the editor reads and changes them; built from the server's
    /// transport and turned back into one for saving.
    /// </summary>
    internal class BLPaymentSystemSettings
    {
        public BLPaymentSystemSettings(TPaymentSystemSettings transport, IServer server)
        {
            Guid = transport.guid.GetBaseGUID();
            PaymentSystemName = transport.paymentSystemName;
            PaymentSystemTypeName = transport.paymentSystemTypeName;
            Logo = transport.logo == null ? null : transport.logo.Create(server).Bytes;
            Enabled = transport.enabled;
            DepositsAreSupported = transport.depositsAreSupported;
            WithdrawalsAreSupported = transport.withdrawalsAreSupported;
            FaceSettingsList = (transport.faceSettings ?? new TPaymentSystemFaceSettings[0]).Select(face => new BLPaymentSystemFaceSettings(face)).ToList();
            AvailableCurrencies = (transport.availableCurrencies ?? new string[0]).Select(code => new CurrencyCode(code)).ToList();
            EnabledCurrencies = (transport.enabledCurrencies ?? new string[0]).Select(code => new CurrencyCode(code)).ToList();
            CashoutRequiresDeposit = transport.cashoutRequiresDeposit;
            PaymentMeansLimits = transport.paymentMeansLimits == null ? null : new BLPaymentMeansLimits(transport.paymentMeansLimits);
            PaymentSystemTemplatesInfos = (transport.templatesInfos ?? new TGuid[0]).Select(type => type.GetBaseGUID()).ToList();
            Templates = PaymentSystemTemplatesInfos.Zip(transport.templateIds ?? new TGuid[0], (type, id) => (type, id))
                                                   .ToDictionary(pair => pair.type, pair => pair.id.GetBaseGUID());
            FailedDepositEmailTemplatesAreSupported = transport.failedDepositEmailTemplatesAreSupported;
        }

        public BLBaseGUID Guid { get; }

        public byte[] Logo { get; set; }

        public string PaymentSystemName { get; set; }

        public string PaymentSystemTypeName { get; }

        public bool Enabled { get; set; }

        public bool DepositsAreSupported { get; }

        public bool WithdrawalsAreSupported { get; }

        public List<BLPaymentSystemFaceSettings> FaceSettingsList { get; }

        public IReadOnlyList<CurrencyCode> AvailableCurrencies { get; }

        public ICollection<CurrencyCode> EnabledCurrencies { get; set; }

        public bool CashoutRequiresDeposit { get; set; }

        /// <summary>
        /// Null when the payment system has no payment means limits.
        /// </summary>
        public BLPaymentMeansLimits PaymentMeansLimits { get; }

        /// <summary>
        /// The e-mail template types the payment system sends.
        /// </summary>
        public IReadOnlyList<BLBaseGUID> PaymentSystemTemplatesInfos { get; }

        /// <summary>
        /// The template chosen for each e-mail template type the payment system sends (null: none).
        /// </summary>
        public IDictionary<BLBaseGUID, BLBaseGUID> Templates { get; }

        public bool FailedDepositEmailTemplatesAreSupported { get; }

        public TPaymentSystemSettings ConvertToTransport()
        {
            return new TPaymentSystemSettings
            {
                guid = TLConverter.PrepareGuid(Guid),
                paymentSystemName = PaymentSystemName,
                paymentSystemTypeName = PaymentSystemTypeName,
                logo = Logo == null ? null : new FileStorageItem(Logo).ConvertToTransport(),
                enabled = Enabled,
                depositsAreSupported = DepositsAreSupported,
                withdrawalsAreSupported = WithdrawalsAreSupported,
                faceSettings = FaceSettingsList.Select(face => face.ConvertToTransport()).ToArray(),
                availableCurrencies = AvailableCurrencies.Select(code => code.Code).ToArray(),
                enabledCurrencies = (EnabledCurrencies ?? new List<CurrencyCode>()).Select(code => code.Code).ToArray(),
                cashoutRequiresDeposit = CashoutRequiresDeposit,
                paymentMeansLimits = PaymentMeansLimits?.ConvertToTransport(),
                templatesInfos = TLConverter.PrepareGUIDArray(PaymentSystemTemplatesInfos.ToList()),
                templateIds = PaymentSystemTemplatesInfos.Select(type => TLConverter.PrepareGuid(Templates.TryGetValue(type, out var id) ? id : null)).ToArray(),
                failedDepositEmailTemplatesAreSupported = FailedDepositEmailTemplatesAreSupported
            };
        }
    }

    /// <summary>
    /// The limits on the payment means a player may keep; 0 for MaxPaymentMeansPerPlayer: no limit.
    /// </summary>
    internal class BLPaymentMeansLimits
    {
        public BLPaymentMeansLimits(TPaymentMeansLimits transport)
        {
            ForbidToModifyPaymentMeans = transport.forbidToModifyPaymentMeans;
            ForbidDuplicatedPaymentMeans = transport.forbidDuplicatedPaymentMeans;
            MaxPaymentMeansPerPlayer = transport.maxPaymentMeansPerPlayer;
        }

        public bool ForbidToModifyPaymentMeans { get; set; }

        public bool ForbidDuplicatedPaymentMeans { get; set; }

        public long MaxPaymentMeansPerPlayer { get; set; }

        public TPaymentMeansLimits ConvertToTransport()
        {
            return new TPaymentMeansLimits
            {
                forbidToModifyPaymentMeans = ForbidToModifyPaymentMeans,
                forbidDuplicatedPaymentMeans = ForbidDuplicatedPaymentMeans,
                maxPaymentMeansPerPlayer = MaxPaymentMeansPerPlayer
            };
        }
    }

    /// <summary>
    /// A payment system's settings for one face: whether deposits and cashouts are on there, and
    /// its properties by name (in the order the server sends them).
    /// </summary>
    internal class BLPaymentSystemFaceSettings
    {
        public BLPaymentSystemFaceSettings(TPaymentSystemFaceSettings transport)
        {
            Face = transport.face;
            IsDefault = transport.isDefault;
            IsDepositsEnabled = transport.depositsEnabled;
            IsCashoutsEnabled = transport.cashoutsEnabled;
            Properties = new Dictionary<string, PaymentSystemProperty>();
            foreach (var property in transport.properties ?? new TPaymentSystemProperty[0])
            {
                Properties.Add(property.name, new PaymentSystemProperty(property));
            }
        }

        public string Face { get; }

        public bool IsDefault { get; }

        public bool IsDepositsEnabled { get; set; }

        public bool IsCashoutsEnabled { get; set; }

        public IDictionary<string, PaymentSystemProperty> Properties { get; }

        /// <summary>
        /// Sets the value of the property of that name; an unknown name throws.
        /// </summary>
        public void ChangePropertyValue(string name, string value)
        {
            Properties[name].Value = value;
        }

        public TPaymentSystemFaceSettings ConvertToTransport()
        {
            return new TPaymentSystemFaceSettings
            {
                face = Face,
                isDefault = IsDefault,
                depositsEnabled = IsDepositsEnabled,
                cashoutsEnabled = IsCashoutsEnabled,
                properties = Properties.Values.Select(property => property.ConvertToTransport()).ToArray()
            };
        }
    }

    /// <summary>
    /// One named setting of a payment system on a face; an empty value on a face other than the
    /// default means the default face's value.
    /// </summary>
    internal class PaymentSystemProperty
    {
        public PaymentSystemProperty(TPaymentSystemProperty transport)
        {
            Name = transport.name;
            Value = transport.value;
            Items = transport.items;
            IsMultiline = transport.multiline;
        }

        public string Name { get; }

        public string Value { get; set; }

        /// <summary>
        /// The values the property may take; null for free text.
        /// </summary>
        public IReadOnlyList<string> Items { get; }

        public bool IsMultiline { get; }

        public TPaymentSystemProperty ConvertToTransport()
        {
            return new TPaymentSystemProperty { name = Name, value = Value, items = Items?.ToArray(), multiline = IsMultiline };
        }
    }
}
