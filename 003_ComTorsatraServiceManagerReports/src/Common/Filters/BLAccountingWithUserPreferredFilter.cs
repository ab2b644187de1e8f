/*
 * Accounting filter with one currency wallet, built on BLRepPeriodWithTimeFilter instead of
 * AccountingFilter. No coarsening config is attached to its period here. The wallet is written in
 * GetTransport before InitFilter runs, and this class does not override InitFilter. So code that
 * calls InitFilter alone gets a transport without the wallet.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    [Serializable]
    [NoPaging]
    [ClassVersion("1.2")]
    internal class BLAccountingWithUserPreferredFilter : BLRepPeriodWithTimeFilter
    {
        /// <summary>
        /// The selector attribute gets true here, where BLAccountingFilter passes false.
        /// </summary>
        [GeneralCurrencySelector(true)]
        private WalletGroupedSingleSelector wallet;

        protected BLAccountingWithUserPreferredFilter()
        {
        }

        protected BLAccountingWithUserPreferredFilter(IServer server)
            : base(server)
        {
        }

        protected BLAccountingWithUserPreferredFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        public override object GetTransport()
        {
            var tfilter = new TAccountingFilter();
            // The wallet is set before InitFilter, and InitFilter fills the remaining fields of
            // the same object.
            tfilter.wallet = TLConverter.PrepareSelected(wallet);
            InitFilter(tfilter);
            return tfilter;
        }

        [FilterCategory]
        [DisplayText("Currency")]
        [Feature(FeatureKeys.MULTIPLE_GENERAL_WALLETS)]
        public WalletGroupedSingleSelector Wallet
        {
            get { return wallet; }
            set { wallet = value; }
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Wallet), nameof(ReportPeriodWithTime) };
        }
    }
}
