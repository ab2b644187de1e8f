using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.ShortFull
{
    /// <summary>
    /// A news content of the ShortFull format: in each language a title, a short text and a full text, with a link.
    /// </summary>
    internal class ShortFullNewsContent : NewsContent<ShortFullNewsLocalizedContent>
    {
        public ShortFullNewsContent(IEnumerable<ShortFullNewsLocalizedContent> localizedContents)
            : base(localizedContents)
        {
        }

        public override NewsContentFormat ContentFormat => NewsContentFormat.ShortFull;
    }

    /// <summary>
    /// The ShortFull content in one language.
    /// </summary>
    internal class ShortFullNewsLocalizedContent : LocalizedContent
    {
        public ShortFullNewsLocalizedContent(LanguageCode languageCode, string title, string shortText, string fullText, InternalLink link)
            : base(languageCode)
        {
            Title = title;
            ShortText = shortText;
            FullText = fullText;
            Link = link;
        }

        public string Title { get; }

        public string ShortText { get; }

        public string FullText { get; }

        public InternalLink Link { get; }
    }
}
