/*
 * Holds the criteria a user sets for a paged medal list and turns them into a TMedalsListFilter
 * transport object. GetTransport creates an empty transport and hands it to InitFilter, which
 * copies the name, type choices, weight range and status into it and then lets the base filter add
 * its own part.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.PlayerAwards
{
    [Serializable]
    [ClassVersion("1.1")]
    [Paging]
    class BLMedalFilter : BLReportBaseFilter
    {
        private string medalName;
        /// <summary>
        /// The choices come from the dictionary keyed "SYNTH_MEDAL_TYPES", the same key
        /// BLMedalListItem uses to build its MedalType selector, so filter choices and row values
        /// share one list.
        /// </summary>
        [DictionarySelector("SYNTH_MEDAL_TYPES", false)]
        private ListSelector types;
        /// <summary>
        /// This field is created up front, unlike the others, so WeightRange already has an object
        /// to edit before any value is assigned to it.
        /// </summary>
        private BLIntRangeFilter weightRange = new BLIntRangeFilter();
        [BooleanSelector("Active", "Inactive")]
        private BooleanSelector status;
        public BLMedalFilter(IServer server) : base(server)
        {
        }

        /// <summary>
        /// This constructor rebuilds the filter during deserialization of this [Serializable] class
        /// and passes the stored state on to the base.
        /// </summary>
        protected BLMedalFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLMedalFilter()
        {
        }
        [FilterCategory]
        [DisplayText("Name")]
        [EditMaskString(EditMaskKeys.AlphanumHyphenSpaceLowerUpper)]
        public string MedalName
        {
            get => medalName;
            set => medalName = value;
        }
        [FilterCategory]
        [DisplayText("Type")]
        public ListSelector Types
        {
            get => types;
            set => types = value;
        }
        [FilterCategory]
        [DisplayText("Weight")]
        [MinMax(-100000000L, 100000000L)]
        [EditMaskString(EditMaskKeys.NumericRange)]
        public BLIntRangeFilter WeightRange
        {
            get => weightRange;
            set => weightRange = value;
        }
        [FilterCategory]
        [DisplayText("Status")]
        public BooleanSelector Status
        {
            get => status;
            set => status = value;
        }
        public override object GetTransport()
        {
            TMedalsListFilter filter = new TMedalsListFilter();
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// The cast needs a TMedalsListFilter; any other TBaseFilter throws InvalidCastException.
        /// The fields are copied first, and the base result is returned.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            TMedalsListFilter filter = (TMedalsListFilter) baseFilter;
            filter.medalName = TLConverter.PrepareString(MedalName);
            filter.types = TLConverter.PrepareGUIDArray(types);
            filter.weight = TLConverter.PrepareInRangeFilter(weightRange);
            filter.status = status.Selected;
            return base.InitFilter(baseFilter);
        }
        public override string[] GetOrderProperties()
        {
            // These are plain strings, so renaming any of the four properties means renaming it
            // here too.
            return new[] { "MedalName", "Types", "WeightRange", "Status" };
        }
    }
}
