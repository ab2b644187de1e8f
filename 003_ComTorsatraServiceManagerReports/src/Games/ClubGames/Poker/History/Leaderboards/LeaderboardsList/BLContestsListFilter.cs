using System;
using System.Linq;
using System.Runtime.Serialization;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.ReportsBase.Selectors;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.History.Leaderboards.LeaderboardsList
{
    /// <summary>
    /// The filter of the contests list report: the statuses, and the contest settings whose
    /// contests are listed (set by the explorer the list is opened in; none for all).
    /// </summary>
    [Serializable]
    [ClassVersion("1.0")]
    [Paging]
    internal class BLContestsListFilter : BLReportBaseFilter, IGUIDListFilter
    {
        private CollectionMultiSelector statuses;

        /// <summary>
        /// Set at run time by the explorer; not serialized.
        /// </summary>
        [NonSerialized]
        private BLGUIDList contestSettingIds;

        public BLContestsListFilter(IServer server) : base(server)
        {
            statuses = new CollectionMultiSelector(Enum.GetValues(typeof(ContestStatus)).Cast<object>());
        }

        protected BLContestsListFilter(SerializationInfo si, StreamingContext ctx) : base(si, ctx)
        {
        }

        protected BLContestsListFilter()
        {
        }

        [FilterCategory]
        [DisplayText("Status")]
        public CollectionMultiSelector Statuses
        {
            get => statuses;
            set => statuses = value;
        }

        /// <summary>
        /// IGUIDListFilter entry point; limits the list to the contests of these contest settings.
        /// </summary>
        public BLGUIDList Ids
        {
            get => contestSettingIds;
            set => contestSettingIds = value;
        }

        public override object GetTransport()
        {
            var filter = new TContestsListFilter();
            InitFilter(filter);
            return filter;
        }

        protected override TBaseFilter InitFilter(TBaseFilter baseFilter)
        {
            var filter = (TContestsListFilter)baseFilter;
            filter.contestSetting = TLConverter.PrepareGUIDArray(contestSettingIds);
            filter.status = statuses?.SelectedItems.Select(status => status.ToString()).ToArray();
            return base.InitFilter(baseFilter);
        }

        public override string[] GetOrderProperties()
        {
            return new[] { nameof(Statuses) };
        }
    }
}
