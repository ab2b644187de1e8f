/*
 * Holds one editable limit row: a fixed currency plus minimum and maximum amounts that notify the
 * view when they change. A row is built either from a currency alone, with both amounts at zero,
 * or from a server transport. CreateTransport turns it back into a transport for saving.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits
{
    /// <summary>
    /// The smallest and largest amount of one deposit or cashout in one currency. One row of the
    /// limits editor.
    /// </summary>
    internal class PaymentSystemLimit : BaseViewModel
    {
        private decimal minimum;

        private decimal maximum;

        public PaymentSystemLimit(string currency)
        {
            Currency = currency;
        }

        /// <summary>
        /// The currency comes from the transport through the first constructor, and the amounts are
        /// converted with GetDecimal.
        /// </summary>
        public PaymentSystemLimit(TPaymentSystemLimit transport, IServer server)
            : this(transport.currency)
        {
            // The backing fields are set directly, so building a row raises no change
            // notifications.
            minimum = transport.minimum.GetDecimal();
            maximum = transport.maximum.GetDecimal();
        }

        public string Currency { get; }

        public decimal Minimum
        {
            get => minimum;
            // SetPropertyValue stores the value and notifies bound views; Minimum is not checked
            // against Maximum.
            set => SetPropertyValue(ref minimum, value);
        }

        public decimal Maximum
        {
            get => maximum;
            set => SetPropertyValue(ref maximum, value);
        }

        public TPaymentSystemLimit CreateTransport()
        {
            // Reverses the transport constructor: both amounts go back through PrepareDecimal, and
            // the currency is copied as it is.
            return new TPaymentSystemLimit { currency = Currency, minimum = Minimum.PrepareDecimal(), maximum = Maximum.PrepareDecimal() };
        }
    }
}
