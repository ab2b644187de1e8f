/*
 * Converts Banner news content between its model and its transport in both directions, one entry
 * per language. Each direction builds its own `InternalLinkTypeConverter` from the given link
 * types. Every language entry maps the language code, the image file and the internal link.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner.Transport
{
    /// <summary>
    /// Turns the Banner content into its transport and back, a variant per language.
    /// </summary>
    internal static class BannerNewsContentTransportConverter
    {
        public static BannerNewsContent CreateFromTransport(TBannerNewsContent transport, BLMessageInternalLinkTypes internalLinkTypes)
        {
            // Missing localized contents give content with no languages.
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            return new BannerNewsContent((transport.localizedContents ?? new TBannerNewsLocalizedContent[0]).Select(content =>
                new BannerNewsLocalizedContent(new LanguageCode(content.languageCode), CreateFile(content.image), links.Create(content.link))));
        }

        public static TBannerNewsContent CreateTransport(BannerNewsContent newsContent, BLMessageInternalLinkTypes internalLinkTypes)
        {
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            // The model's `LocalizedContents` is read without a null check. An entry without an
            // image sends a null image.
            return new TBannerNewsContent
            {
                localizedContents = newsContent.LocalizedContents.Select(content => new TBannerNewsLocalizedContent
                {
                    languageCode = content.LanguageCode.Code,
                    image = content.Image?.ConvertToTransport(),
                    link = links.ConvertToTransport(content.Link)
                }).ToArray()
            };
        }

        /// <summary>
        /// The stored file as the server names it; its bytes are fetched only to be shown.
        /// </summary>
        private static FileStorageItem CreateFile(TFileStorageItem file)
        {
            // A missing file stays null. Otherwise the id, name and bytes are taken as received.
            return file == null ? null : new FileStorageItem(file.guid.GetBaseGUID(), file.fileName, file.bytes);
        }
    }
}
