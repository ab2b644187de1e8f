/*
 * Narrows a period report to some of the server's general wallets. The wallets field gets its
 * multi-choice selector through GeneralCurrencySelector, and InitFilter copies the chosen wallet
 * ids into the transport before the base class fills the rest.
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
    /// A filter over a period and a choice of the server's general (cash) wallets.
    /// </summary>
    [Serializable]
    internal abstract class BLCashWalletsRepPeriodFilter : BLRepPeriodWithTimeFilter
    {
        /// <summary>
        /// The field's type makes the attribute create a WalletGroupedMultiSelector, so the false
        /// flag for the user's preferred currency has no effect here.
        /// </summary>
        [GeneralCurrencySelector(false)]
        private WalletGroupedMultiSelector wallets;

        protected BLCashWalletsRepPeriodFilter()
        {
        }

        protected BLCashWalletsRepPeriodFilter(IServer server)
            : base(server)
        {
        }

        protected BLCashWalletsRepPeriodFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Currencies")]
        public WalletGroupedMultiSelector Wallets
        {
            get { return wallets; }
            set { wallets = value; }
        }

        /// <summary>
        /// Fills the wallets and the period; the transport must be a TCashWalletsRepPeriodFilter.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TCashWalletsRepPeriodFilter)baseFilter;
            // A filter without a selector passes null to PrepareGUIDArray rather than failing
            // here.
            filter.wallets = TLConverter.PrepareGUIDArray(wallets?.GetSelectedIds());
            // The base class then fills its own fields on the same transport.
            return base.InitFilter(filter);
        }
    }
}
