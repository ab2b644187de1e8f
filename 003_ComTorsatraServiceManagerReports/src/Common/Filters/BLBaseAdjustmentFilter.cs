/*
 * Abstract base for adjustment list filters that adds initiator and amount criteria to the cash
 * wallets period filter. GetTransport creates a TAdjustmentListFilter. InitFilter fills the
 * initiators and the amount range, then returns whatever the base InitFilter returns for the same
 * object. Subclasses that call or override InitFilter must supply a TAdjustmentListFilter, or the
 * cast throws InvalidCastException.
 */
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Attributes;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters.Initiator;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Filters
{
    internal abstract class BLBaseAdjustmentFilter : BLCashWalletsRepPeriodFilter
    {
        private InitiatorFilters initiatorFilters;
        private BLDecimalRange amount;

        protected BLBaseAdjustmentFilter()
        {
        }

        protected BLBaseAdjustmentFilter(IServer server)
            : base(server)
        {
        }

        protected BLBaseAdjustmentFilter(SerializationInfo si, StreamingContext ctx)
            : base(si, ctx)
        {
        }

        public override object GetTransport()
        {
            TAdjustmentListFilter tfilter = new TAdjustmentListFilter();
            InitFilter(tfilter);

            return tfilter;
        }

        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TAdjustmentListFilter)baseFilter;
            // ConvertInitiatorFilters turns the selected initiators into the transport's initiator
            // list.
            filter.initiators = ConvertInitiatorFilters(initiatorFilters);
            // PrepareDecimalRange converts the amount range into its transport form.
            filter.amount = amount.PrepareDecimalRange();
            // The base call comes last, so this method's fields are already set when the base
            // fills its own fields.
            return base.InitFilter(baseFilter);
        }

        /// <summary>
        /// The initiator edit mask allows many single logins, and the InitiatorTypes attribute
        /// lists only Admin.
        /// </summary>
        [FilterCategory]
        [DisplayText("Initiator")]
        [EditMaskString(EditMaskKeys.MANY_SINGLE_LOGINS_CASH_ADMIN)]
        [InitiatorTypes(InitiatorType.Admin)]
        public virtual InitiatorFilters InitiatorFilters
        {
            get { return initiatorFilters; }
            set { initiatorFilters = value; }
        }

        [FilterCategory]
        [DisplayText("Amount")]
        public BLDecimalRange Amount
        {
            get { return amount; }
            set { amount = value; }
        }
    }
}
