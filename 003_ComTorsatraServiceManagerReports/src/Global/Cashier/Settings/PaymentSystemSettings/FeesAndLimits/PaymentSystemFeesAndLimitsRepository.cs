/*
 * Wraps the server calls that read and save one payment system's fees and limits. The payment
 * system id is fixed at construction, so each instance serves a single payment system. The two
 * readers take an operation or a kind and return a list result; a failed call gives an empty list.
 * The two savers convert the edited rows into transport objects and report success as a bool.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits
{
    /// <summary>
    /// The server calls of a payment system's fees from players (per operation) and its deposit and
    /// cashout limits (per kind).
    /// </summary>
    internal class PaymentSystemFeesAndLimitsRepository
    {
        /// <summary>
        /// The kind of the deposit limits.
        /// </summary>
        public const string DEPOSIT_LIMITS = "Deposit";

        /// <summary>
        /// The kind of the cashout limits.
        /// </summary>
        public const string CASHOUT_LIMITS = "Cashout";

        /// <summary>
        /// Sent, converted by TLConverter.PrepareGuid, as the first argument of every call this
        /// class makes.
        /// </summary>
        private readonly BLBaseGUID paymentSystemId;

        private readonly IServer server;

        public PaymentSystemFeesAndLimitsRepository(BLBaseGUID paymentSystemId, IServer server)
        {
            this.paymentSystemId = paymentSystemId;
            this.server = server;
        }

        public async Task<ListCallResult<PaymentSystemFee>> GetFees(string operation)
        {
            // The arguments are the payment system id and the operation; the returned objects are
            // typed as PaymentSystemFee.
            var args = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PAYMENT_SYSTEM_FEES, server,
                new object[] { TLConverter.PrepareGuid(paymentSystemId), operation }, typeof(PaymentSystemFee));
            // A failed call gives the same EmptyList as a payment system with no fees for the
            // operation, so callers cannot tell the two apart.
            return args.IsLoaded ? new ListCallResult<PaymentSystemFee>(args.Objects.Cast<PaymentSystemFee>().ToList()) : ListCallResult<PaymentSystemFee>.EmptyList;
        }

        public async Task<bool> SaveFees(string operation, IEnumerable<PaymentSystemFee> fees)
        {
            // Every fee is converted with CreateTransport and sent as an array, after the id and
            // the operation; the operation is passed through unchanged.
            var args = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_PAYMENT_SYSTEM_FEES, server,
                new object[] { TLConverter.PrepareGuid(paymentSystemId), operation, fees.Select(fee => fee.CreateTransport()).ToArray() }, typeof(PaymentSystemFee));
            // Only success is reported; any objects the server returns are dropped.
            return args.IsLoaded;
        }

        public async Task<ListCallResult<PaymentSystemLimit>> GetLimits(string kind)
        {
            // The kind is expected to be DEPOSIT_LIMITS or CASHOUT_LIMITS, but it is passed
            // through unchecked.
            var args = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_PAYMENT_SYSTEM_LIMITS, server,
                new object[] { TLConverter.PrepareGuid(paymentSystemId), kind }, typeof(PaymentSystemLimit));
            // As with fees, a failed call and a kind with no limits both give EmptyList.
            return args.IsLoaded ? new ListCallResult<PaymentSystemLimit>(args.Objects.Cast<PaymentSystemLimit>().ToList()) : ListCallResult<PaymentSystemLimit>.EmptyList;
        }

        public async Task<bool> SaveLimits(string kind, IEnumerable<PaymentSystemLimit> limits)
        {
            // The saved set is the kind plus the limits converted with CreateTransport; like
            // SaveFees, only IsLoaded is returned.
            var args = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.SAVE_PAYMENT_SYSTEM_LIMITS, server,
                new object[] { TLConverter.PrepareGuid(paymentSystemId), kind, limits.Select(limit => limit.CreateTransport()).ToArray() }, typeof(PaymentSystemLimit));
            return args.IsLoaded;
        }
    }
}
