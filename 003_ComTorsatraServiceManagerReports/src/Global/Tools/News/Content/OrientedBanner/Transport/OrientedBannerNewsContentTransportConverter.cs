/*
 * Converts oriented-banner content between its model and its transport form, one variant per
 * language, each with a language code, a landscape image and a portrait image. Reading treats a
 * missing variant array as no variants and a missing image as null. Writing converts each image to
 * transport only when it is set.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.OrientedBanner.Transport
{
    /// <summary>
    /// Turns the OrientedBanner content into its transport and back, a variant per language.
    /// </summary>
    internal static class OrientedBannerNewsContentTransportConverter
    {
        public static OrientedBannerNewsContent CreateFromTransport(TOrientedBannerNewsContent transport)
        {
            // A null array becomes an empty one, which gives content with no variants; the Select
            // is lazy, so the variants are built as the constructor enumerates them.
            return new OrientedBannerNewsContent((transport.localizedContents ?? new TOrientedBannerNewsLocalizedContent[0]).Select(content =>
                new OrientedBannerNewsLocalizedContent(new LanguageCode(content.languageCode), CreateFile(content.landscapeImage), CreateFile(content.portraitImage))));
        }

        public static TOrientedBannerNewsContent CreateTransport(OrientedBannerNewsContent newsContent)
        {
            return new TOrientedBannerNewsContent
            {
                localizedContents = newsContent.LocalizedContents.Select(content => new TOrientedBannerNewsLocalizedContent
                {
                    languageCode = content.LanguageCode.Code,
                    landscapeImage = content.LandscapeImage?.ConvertToTransport(),
                    portraitImage = content.PortraitImage?.ConvertToTransport()
                }).ToArray()
            };
        }

        /// <summary>
        /// The stored file as the server names it; its bytes are fetched only to be shown.
        /// </summary>
        private static FileStorageItem CreateFile(TFileStorageItem file)
        {
            // A null transport file stays null, so a variant may lack either image or both.
            return file == null ? null : new FileStorageItem(file.guid.GetBaseGUID(), file.fileName, file.bytes);
        }
    }
}
