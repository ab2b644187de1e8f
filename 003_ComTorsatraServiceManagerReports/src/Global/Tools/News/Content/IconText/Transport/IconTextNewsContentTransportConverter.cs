/*
 * Converts IconText news content between its model and its transport in both directions, one entry
 * per language. Each entry carries a language code, an icon file, a title, a text and an internal
 * link. Each direction builds its own `InternalLinkTypeConverter` from the given link types.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.IconText.Transport
{
    /// <summary>
    /// Turns the IconText content into its transport and back, a variant per language.
    /// </summary>
    internal static class IconTextNewsContentTransportConverter
    {
        public static IconTextNewsContent CreateFromTransport(TIconTextNewsContent transport, BLMessageInternalLinkTypes internalLinkTypes)
        {
            // Missing localized contents give content with no languages. Title and text are copied
            // unchanged.
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            return new IconTextNewsContent((transport.localizedContents ?? new TIconTextNewsLocalizedContent[0]).Select(content =>
                new IconTextNewsLocalizedContent(new LanguageCode(content.languageCode), CreateFile(content.icon), content.title, content.text, links.Create(content.link))));
        }

        public static TIconTextNewsContent CreateTransport(IconTextNewsContent newsContent, BLMessageInternalLinkTypes internalLinkTypes)
        {
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            // The model's `LocalizedContents` is read without a null check. An entry without an
            // icon sends a null icon.
            return new TIconTextNewsContent
            {
                localizedContents = newsContent.LocalizedContents.Select(content => new TIconTextNewsLocalizedContent
                {
                    languageCode = content.LanguageCode.Code,
                    icon = content.Icon?.ConvertToTransport(),
                    title = content.Title,
                    text = content.Text,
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
