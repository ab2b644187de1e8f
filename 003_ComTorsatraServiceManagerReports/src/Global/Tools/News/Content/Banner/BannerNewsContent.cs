using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner
{
    /// <summary>
    /// A news content of the Banner format: in each language a banner image, with a link.
    /// </summary>
    internal class BannerNewsContent : NewsContent<BannerNewsLocalizedContent>
    {
        public BannerNewsContent(IEnumerable<BannerNewsLocalizedContent> localizedContents)
            : base(localizedContents)
        {
        }

        public override NewsContentFormat ContentFormat => NewsContentFormat.Banner;
    }

    /// <summary>
    /// The Banner content in one language.
    /// </summary>
    internal class BannerNewsLocalizedContent : LocalizedContent
    {
        public BannerNewsLocalizedContent(LanguageCode languageCode, FileStorageItem image, InternalLink link)
            : base(languageCode)
        {
            Image = image;
            Link = link;
        }

        public FileStorageItem Image { get; }

        public InternalLink Link { get; }
    }
}
