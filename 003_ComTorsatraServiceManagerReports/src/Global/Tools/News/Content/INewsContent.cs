using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content
{
    /// <summary>
    /// The formats a news record's content may have.
    /// </summary>
    public enum NewsContentFormat
    {
        Banner,

        IconText,

        OrientedBanner,

        ShortFull,

        Text
    }

    /// <summary>
    /// A news record's content in one format: its variants, one per language.
    /// </summary>
    internal interface INewsContent<out T> where T : LocalizedContent
    {
        NewsContentFormat ContentFormat { get; }

        IReadOnlyList<T> LocalizedContents { get; }
    }

    /// <summary>
    /// The base of the contents: the variants, at most one per language.
    /// </summary>
    internal abstract class NewsContent<T> : INewsContent<T> where T : LocalizedContent
    {
        protected NewsContent(IEnumerable<T> localizedContents)
        {
            LocalizedContents = localizedContents.GroupBy(content => content.LanguageCode).Select(group => group.Last()).ToList();
        }

        public abstract NewsContentFormat ContentFormat { get; }

        public IReadOnlyList<T> LocalizedContents { get; }
    }

    /// <summary>
    /// Maps the content formats to the server's ids of them.
    /// </summary>
    internal class NewsContentFormatEnumConverter : GuidEnumConverter<NewsContentFormat>
    {
        public NewsContentFormatEnumConverter(ContentFormats ids)
            : base(new Dictionary<NewsContentFormat, BLBaseGUID>
            {
                [NewsContentFormat.Banner] = ids.Banner,
                [NewsContentFormat.IconText] = ids.IconText,
                [NewsContentFormat.OrientedBanner] = ids.OrientedBanner,
                [NewsContentFormat.ShortFull] = ids.ShortFull,
                [NewsContentFormat.Text] = ids.Text
            })
        {
        }
    }
}
