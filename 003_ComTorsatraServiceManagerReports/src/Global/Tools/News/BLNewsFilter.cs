/*
 * Serializable filter for the news list, with a name mask, a category selector and a status
 * selector. Each criterion is a property marked for the filter panel with its display text.
 * `GetTransport` creates a `TNewsListFilter` and fills it through `InitFilter`. That method sets
 * this filter's three fields and then lets the base fill the rest.
 */
using System;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    /// <summary>
    /// The news list's filter: a name mask, the categories and the statuses (all chosen at
    /// first).
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [Paging]
    internal class BLNewsFilter : BLReportBaseFilter
    {
        private string newsName;
        [DictionarySelector("DYID_NEWS_TYPE", true)]
        private ListSelector categories;
        [DictionarySelector("DYID_NEWS_STATUS", true)]
        private ListSelector statuses;

        protected BLNewsFilter()
        {
        }

        protected BLNewsFilter(IServer server) : base(server)
        {
        }

        /// <summary>
        /// Deserialization constructor; the serialization data is handed to the base constructor.
        /// </summary>
        protected BLNewsFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        [FilterCategory]
        [DisplayText("News name")]
        public string NewsName
        {
            get => newsName;
            set => newsName = value;
        }

        [FilterCategory]
        [DisplayText("Category")]
        public ListSelector Categories
        {
            get => categories;
            set => categories = value;
        }

        [FilterCategory]
        [DisplayText("Status")]
        public ListSelector Statuses
        {
            get => statuses;
            set => statuses = value;
        }

        public override object GetTransport()
        {
            TNewsListFilter filter = new TNewsListFilter();
            InitFilter(filter);
            return filter;
        }

        /// <summary>
        /// The argument must be a `TNewsListFilter`, or the cast throws. The name goes through
        /// `PrepareString` and the selectors through `PrepareGUIDArray` before the base adds its
        /// part.
        /// </summary>
        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            TNewsListFilter filter = (TNewsListFilter)baseFilter;
            filter.newsName = TLConverter.PrepareString(newsName);
            filter.categories = TLConverter.PrepareGUIDArray(categories);
            filter.statuses = TLConverter.PrepareGUIDArray(statuses);
            return base.InitFilter(baseFilter);
        }

        public override string[] GetOrderProperties()
        {
            // `nameof` keeps these names in step with the properties if they are renamed.
            return new[] { nameof(NewsName), nameof(Categories), nameof(Statuses) };
        }
    }
}
