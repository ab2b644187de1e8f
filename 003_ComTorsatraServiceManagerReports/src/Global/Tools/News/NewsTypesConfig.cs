using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News
{
    /// <summary>
    /// A news category the server offers: its id (Code), the content formats and link types it
    /// allows, and the access area of its players filter (null: shown to every player).
    /// </summary>
    internal class NewsType
    {
        public NewsType(BLBaseGUID code, IReadOnlyList<NewsContentFormat> contentFormats, IReadOnlyCollection<InternalLinkType> linkTypes, BLBaseGUID userAccessArea)
        {
            Code = code;
            ContentFormats = contentFormats;
            LinkTypes = linkTypes;
            UserAccessArea = userAccessArea;
        }

        public BLBaseGUID Code { get; }

        public IReadOnlyList<NewsContentFormat> ContentFormats { get; }

        public IReadOnlyCollection<InternalLinkType> LinkTypes { get; }

        public BLBaseGUID UserAccessArea { get; }
    }

    /// <summary>
    /// The news categories of a server, in its order.
    /// </summary>
    internal class NewsTypesConfig
    {
        public NewsTypesConfig(IReadOnlyList<NewsType> newsTypes)
        {
            NewsTypes = newsTypes;
        }

        public IReadOnlyList<NewsType> NewsTypes { get; }

        /// <summary>
        /// The category with the id; an id the server does not offer throws.
        /// </summary>
        public NewsType GeNewsType(BLBaseGUID code)
        {
            return NewsTypes.FirstOrDefault(type => Equals(type.Code, code))
                   ?? throw new TorsatraException($"Unknown news category {code?.Value}");
        }
    }
}
