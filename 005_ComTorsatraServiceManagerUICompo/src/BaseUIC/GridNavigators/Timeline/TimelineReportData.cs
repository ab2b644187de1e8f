using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Timeline
{
    /// <summary>
    /// The data of a timeline report: the report's objects as items on rows (categories), ordered by
    /// start. A report says how an object becomes an item and may name captions, labels and a link.
    /// </summary>
    public abstract class TimelineReportData : BaseReportData
    {
        private readonly List<BLBase> objects = new List<BLBase>();
        private List<TimelineItem> timelineItems = new List<TimelineItem>();

        protected TimelineReportData(Type typeObject, IReadOnlyList<IServer> servers, INavigationService navigationService, ISessionEnvironment sessionEnvironment)
            : base(typeObject, servers, navigationService, sessionEnvironment)
        {
        }

        /// <summary>
        /// The caption above the category rows.
        /// </summary>
        public virtual string CategoryCaption => null;

        /// <summary>
        /// The caption of the button that moves to the previous period.
        /// </summary>
        public virtual string PrevCaption => null;

        /// <summary>
        /// The caption of the button that moves to the next period.
        /// </summary>
        public virtual string NextCaption => null;

        /// <summary>
        /// The legend of the item kinds.
        /// </summary>
        public virtual IReadOnlyList<string> Labels => new List<string>();

        /// <summary>
        /// The property followed when an item is opened as a link; null when items are no links.
        /// </summary>
        public virtual string LinkName => null;

        public IReadOnlyList<TimelineItem> TimelineItems => timelineItems;

        /// <summary>
        /// The distinct rows of the items, in the order of the items.
        /// </summary>
        public IReadOnlyList<TimelineCategory> TimelineCategories => timelineItems.Select(item => item.Category).Distinct().ToList();

        /// <summary>
        /// The earliest start; today without items.
        /// </summary>
        public DateTime StartDate => timelineItems.Any() ? timelineItems.Min(item => item.Start) : DateTime.Today;

        /// <summary>
        /// The latest end; the end of today without items.
        /// </summary>
        public DateTime EndDate => timelineItems.Any() ? timelineItems.Max(item => item.End) : DateTime.Today.AddDays(1);

        public bool IsFilled => timelineItems.Any();

        public void AddObjects(IReadOnlyList<BLBase> objects)
        {
            this.objects.AddRange(objects);
            timelineItems.AddRange(objects.Select(CreateTimelineItem));
            timelineItems = timelineItems.OrderBy(item => item.Start).ToList();
        }

        /// <summary>
        /// Builds the items again from the objects' current values.
        /// </summary>
        public void ApplyData()
        {
            timelineItems = objects.Select(CreateTimelineItem).OrderBy(item => item.Start).ToList();
        }

        public void ClearData()
        {
            objects.Clear();
            timelineItems.Clear();
        }

        public override void Clear()
        {
            base.Clear();
            ClearData();
        }

        protected abstract TimelineItem CreateTimelineItem(BLBase obj);
    }
}
