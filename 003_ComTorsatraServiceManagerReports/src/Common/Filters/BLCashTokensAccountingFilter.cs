/*
 * Adds a single-wallet currency choice to the accounting filter. The Wallet property exposes the
 * field to the filter UI under "Currency". InitFilter writes the chosen wallet into the transport
 * filter before the base class fills in the rest. The three constructors mirror the base: empty,
 * for a server, and for deserialization.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    /// <summary>
    /// An accounting filter over the money of one wallet.
    /// </summary>
    [Serializable]
    internal abstract class BLCashTokensAccountingFilter : AccountingFilter
    {
        [GeneralCurrencySelector(false)]
        private WalletGroupedSingleSelector wallet;

        protected BLCashTokensAccountingFilter()
        {
        }

        protected BLCashTokensAccountingFilter(IServer server)
            : base(server)
        {
        }

        protected BLCashTokensAccountingFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Currency")]
        public WalletGroupedSingleSelector Wallet
        {
            get { return wallet; }
            set { wallet = value; }
        }

        /// <summary>
        /// Fills the wallet and the period; the transport must be a TAccountingFilter.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            // Any other transport type makes this cast throw InvalidCastException. The wallet is
            // set first, and base.InitFilter receives and returns that same transport object.
            var filter = (TAccountingFilter)baseFilter;
            filter.wallet = TLConverter.PrepareSelected(wallet);
            return base.InitFilter(filter);
        }
    }
}
