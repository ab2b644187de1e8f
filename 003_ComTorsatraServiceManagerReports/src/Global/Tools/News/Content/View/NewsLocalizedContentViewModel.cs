/*
 * Declares the abstract contract for a view model that edits one news content type V. It is set up
 * from a news bean and the available link types, takes internal link data, and reads and writes
 * the localized content as V.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.View
{
    internal abstract class NewsLocalizedContentViewModel<V> : LocalizedContentViewModel
    {
        public abstract void Init(NewsBean bean, IReadOnlyCollection<InternalLinkType> linkTypes);
        public abstract void SetData(InternalLinksData internalLinksData);
        public abstract void SetLocalizedContent(V localizedNewsContent);
        public abstract V GetLocalizedContent();
    }
}
