/*
 * Pairs a News record with the internal-links data that goes with it.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    internal class NewsData
    {
        public News News { get; set; }
        public InternalLinksData InternalLinksData { get; set; }
    }
}
