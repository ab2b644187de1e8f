using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.Localization;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.OrientedBanner
{
    /// <summary>
    /// A news content of the OrientedBanner format: in each language an image for each screen orientation; it leads nowhere.
    /// </summary>
    internal class OrientedBannerNewsContent : NewsContent<OrientedBannerNewsLocalizedContent>
    {
        public OrientedBannerNewsContent(IEnumerable<OrientedBannerNewsLocalizedContent> localizedContents)
            : base(localizedContents)
        {
        }

        public override NewsContentFormat ContentFormat => NewsContentFormat.OrientedBanner;
    }

    /// <summary>
    /// The OrientedBanner content in one language.
    /// </summary>
    internal class OrientedBannerNewsLocalizedContent : LocalizedContent
    {
        public OrientedBannerNewsLocalizedContent(LanguageCode languageCode, FileStorageItem landscapeImage, FileStorageItem portraitImage)
            : base(languageCode)
        {
            LandscapeImage = landscapeImage;
            PortraitImage = portraitImage;
        }

        public FileStorageItem LandscapeImage { get; }

        public FileStorageItem PortraitImage { get; }
    }
}
