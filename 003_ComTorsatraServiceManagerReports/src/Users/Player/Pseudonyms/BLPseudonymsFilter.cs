/*
 * Describes the filter of the paged pseudonym report: a date range and an exact-match pseudonym
 * string, which GetTransport turns into a TPseudonymsFilter for the server. The transport is
 * filled in two steps, first this class's own fields through InitFilter and then the shared base
 * fields through InitBaseFilter, whose result is what GetTransport returns.
 */
using System;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.Pseudonyms
{
    [Serializable]
    [ClassVersion("1.0")]
    [Paging]
    internal class BLPseudonymsFilter : BLReportBaseFilter
    {
        protected BLPseudonymsFilter()
        {
        }

        protected BLPseudonymsFilter(IServer server) : base(server)
        {
        }

        /// <summary>
        /// Deserialization constructor; it adds no steps of its own beyond the base class.
        /// </summary>
        protected BLPseudonymsFilter(System.Runtime.Serialization.SerializationInfo si,
            System.Runtime.Serialization.StreamingContext ctx) : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("Date")]
        public BLDateTimeRange Date { get; set; }

        [FilterCategory]
        [DisplayText("Pseudonym")]
        [EditMaskString(EditMaskKeys.EXACT_MATCH_EDIT_MASK)]
        public string Pseudonym { get; set; }

        public override object GetTransport()
        {
            var filter = new TPseudonymsFilter();
            InitFilter(filter);
            return InitBaseFilter(filter);
        }

        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            // The cast means this override accepts only a TPseudonymsFilter; passing any other
            // TBaseFilter throws InvalidCastException.
            var filter = (TPseudonymsFilter)baseFilter;
            filter.date = TLConverter.PrepareDateRange(Date, false);
            filter.pseudonym = TLConverter.PrepareString(Pseudonym);
            return filter;
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Date), nameof(Pseudonym) };
        }
    }
}
