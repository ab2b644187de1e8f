using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits
{
    /// <summary>
    /// The fee taken from players for one operation in one currency: a percent of the amount plus
    /// a fixed amount. One row of the fees editor.
    /// </summary>
    internal class PaymentSystemFee : BaseViewModel
    {
        private decimal percent;

        private decimal fixedAmount;

        public PaymentSystemFee(string currency)
        {
            Currency = currency;
        }

        public PaymentSystemFee(TPaymentSystemFee transport, IServer server)
            : this(transport.currency)
        {
            percent = transport.percent.GetDecimal();
            fixedAmount = transport.fixedAmount.GetDecimal();
        }

        public string Currency { get; }

        public decimal Percent
        {
            get => percent;
            set => SetPropertyValue(ref percent, value);
        }

        public decimal FixedAmount
        {
            get => fixedAmount;
            set => SetPropertyValue(ref fixedAmount, value);
        }

        public TPaymentSystemFee CreateTransport()
        {
            return new TPaymentSystemFee { currency = Currency, percent = Percent.PrepareDecimal(), fixedAmount = FixedAmount.PrepareDecimal() };
        }
    }
}
