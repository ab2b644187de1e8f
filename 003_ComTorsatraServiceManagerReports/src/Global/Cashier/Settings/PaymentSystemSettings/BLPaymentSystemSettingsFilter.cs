/*
 * Filters the payment system settings list by name. GetTransport creates the server-side filter
 * object and fills it through InitFilter, which sets the name and then lets the base class fill
 * the shared filter fields.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    /// <summary>
    /// The payment systems list's filter: a name mask; the list comes whole.
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [NoPaging]
    internal class BLPaymentSystemSettingsFilter : BLReportBaseFilter
    {
        private string paymentSystemName;

        protected BLPaymentSystemSettingsFilter()
        {
        }

        protected BLPaymentSystemSettingsFilter(IServer server) : base(server)
        {
        }

        protected BLPaymentSystemSettingsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Name")]
        public string PaymentSystemName
        {
            get => paymentSystemName;
            set => paymentSystemName = value;
        }

        public override object GetTransport()
        {
            TPaymentSystemSettingsFilter filter = new TPaymentSystemSettingsFilter();
            // The return value of InitFilter is not used, because the same object is filled in
            // place and then returned.
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// Expects a TPaymentSystemSettingsFilter; any other type makes the cast throw
        /// InvalidCastException. The name passes through TLConverter.PrepareString before it is
        /// set.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            ((TPaymentSystemSettingsFilter)baseFilter).paymentSystemName = TLConverter.PrepareString(paymentSystemName);
            return base.InitFilter(baseFilter);
        }
    }
}
