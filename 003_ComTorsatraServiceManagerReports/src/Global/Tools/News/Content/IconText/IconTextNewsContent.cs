using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.IconText
{
    /// <summary>
    /// A news content of the IconText format: in each language an icon, a title and a text, with a link.
    /// </summary>
    internal class IconTextNewsContent : NewsContent<IconTextNewsLocalizedContent>
    {
        public IconTextNewsContent(IEnumerable<IconTextNewsLocalizedContent> localizedContents)
            : base(localizedContents)
        {
        }

        public override NewsContentFormat ContentFormat => NewsContentFormat.IconText;
    }

    /// <summary>
    /// The IconText content in one language.
    /// </summary>
    internal class IconTextNewsLocalizedContent : LocalizedContent
    {
        public IconTextNewsLocalizedContent(LanguageCode languageCode, FileStorageItem icon, string title, string text, InternalLink link)
            : base(languageCode)
        {
            Icon = icon;
            Title = title;
            Text = text;
            Link = link;
        }

        public FileStorageItem Icon { get; }

        public string Title { get; }

        public string Text { get; }

        public InternalLink Link { get; }
    }
}
