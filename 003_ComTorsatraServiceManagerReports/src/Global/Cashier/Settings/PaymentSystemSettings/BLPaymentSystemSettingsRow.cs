using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    /// <summary>
    /// One row of the payment systems list, shown as PaymentSystemSettingsRowReportPropertiesDescriptor
    /// says: name (with the type name when it differs), logo, the sites with deposits and with
    /// cashouts, and the currencies.
    /// </summary>
    [ClassVersion("1.0")]
    internal class BLPaymentSystemSettingsRow : BLReportBase
    {
        protected BLPaymentSystemSettingsRow()
        {
        }

        protected BLPaymentSystemSettingsRow(TPaymentSystemSettingsRow transport, IServer server) : base(transport, server)
        {
            PaymentSystemName = transport.paymentSystemName;
            PaymentSystemTypeName = transport.paymentSystemTypeName;
            // Without a logo no file is fetched.
            Icon = transport.logo == null ? null : TLConverter.GetImageData(transport.logo.Create(server).Bytes);
            IsEnabled = transport.enabled;
            Deposits = transport.depositFaces ?? new string[0];
            Cashouts = transport.cashoutFaces ?? new string[0];
            Currencies = transport.currencies ?? new string[0];
        }

        [CommonCategory]
        [DisplayText("Name")]
        public string PaymentSystemName { get; }

        [CommonCategory]
        [DisplayText("Logo")]
        public ImageData Icon { get; }

        [CommonCategory]
        [DisplayText("Deposits")]
        public IReadOnlyList<string> Deposits { get; }

        [CommonCategory]
        [DisplayText("Cashouts")]
        public IReadOnlyList<string> Cashouts { get; }

        [CommonCategory]
        [DisplayText("Currencies")]
        public IReadOnlyList<string> Currencies { get; }

        /// <summary>
        /// The name of the system's type, shown under a custom name.
        /// </summary>
        public string PaymentSystemTypeName { get; }

        public bool IsEnabled { get; }

        public override string GetCaption() => $"Payment system ({PaymentSystemName})";

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(PaymentSystemName), nameof(Icon), nameof(Deposits), nameof(Cashouts), nameof(Currencies) };
        }
    }
}
