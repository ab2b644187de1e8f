/*
 * Accounting filter that adds one currency wallet to the coarsened reporting period of
 * AccountingFilter. GetTransport creates a TAccountingFilter. InitFilter writes the selected
 * wallet into it and then lets the base fill the period and the remaining fields.
 * GetOrderProperties puts Wallet before the period in the UI.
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
    [ClassVersion("1.1")]
    internal class BLAccountingFilter : AccountingFilter
    {
        [GeneralCurrencySelector(false)]
        private WalletGroupedSingleSelector wallet;

        protected BLAccountingFilter()
        {
        }

        protected BLAccountingFilter(IServer server)
            : base(server)
        {
        }

        protected BLAccountingFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        public override object GetTransport()
        {
            var tfilter = new TAccountingFilter();
            InitFilter(tfilter);
            return tfilter;
        }

        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            // The cast requires a TAccountingFilter. Any other type throws InvalidCastException.
            var filter = (TAccountingFilter)baseFilter;
           
            // PrepareSelected turns the selector's current choice into the transport's wallet
            // value.
            filter.wallet = TLConverter.PrepareSelected(wallet);
           
            base.InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// The Feature attribute ties this property to the multiple-general-wallets feature key.
        /// </summary>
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
