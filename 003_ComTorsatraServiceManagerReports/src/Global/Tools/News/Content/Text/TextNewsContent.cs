using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text
{
    /// <summary>
    /// A news content of the Text format: in each language a title and an HTML text, with a link.
    /// </summary>
    internal class TextNewsContent : NewsContent<TextNewsLocalizedContent>
    {
        public TextNewsContent(IEnumerable<TextNewsLocalizedContent> localizedContents)
            : base(localizedContents)
        {
        }

        public override NewsContentFormat ContentFormat => NewsContentFormat.Text;
    }

    /// <summary>
    /// The Text content in one language.
    /// </summary>
    internal class TextNewsLocalizedContent : LocalizedContent
    {
        public TextNewsLocalizedContent(LanguageCode languageCode, string title, string text, InternalLink link)
            : base(languageCode)
        {
            Title = title;
            Text = text;
            Link = link;
        }

        public string Title { get; }

        public string Text { get; }

        public InternalLink Link { get; }
    }
}
