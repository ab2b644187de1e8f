/*
 * Converts short-and-full news content between its model and its transport form, one variant per
 * language, each with a title, a short text, a full text and an internal link. Both directions
 * build a link converter from the server's link types, so links are read and written against the
 * same list.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.ShortFull.Transport
{
    /// <summary>
    /// Turns the ShortFull content into its transport and back, a variant per language.
    /// </summary>
    internal static class ShortFullNewsContentTransportConverter
    {
        public static ShortFullNewsContent CreateFromTransport(TShortFullNewsContent transport, BLMessageInternalLinkTypes internalLinkTypes)
        {
            // Made once per call and captured by the lambda, so every variant's link goes through
            // the same converter.
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            // A missing array of variants reads as no variants.
            return new ShortFullNewsContent((transport.localizedContents ?? new TShortFullNewsLocalizedContent[0]).Select(content =>
                new ShortFullNewsLocalizedContent(new LanguageCode(content.languageCode), content.title, content.shortText, content.fullText, links.Create(content.link))));
        }

        public static TShortFullNewsContent CreateTransport(ShortFullNewsContent newsContent, BLMessageInternalLinkTypes internalLinkTypes)
        {
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            // Every variant of the model is written, in its order, and ToArray runs the selection
            // at once rather than leaving a lazy query in the transport.
            return new TShortFullNewsContent
            {
                localizedContents = newsContent.LocalizedContents.Select(content => new TShortFullNewsLocalizedContent
                {
                    languageCode = content.LanguageCode.Code,
                    title = content.Title,
                    shortText = content.ShortText,
                    fullText = content.FullText,
                    link = links.ConvertToTransport(content.Link)
                }).ToArray()
            };
        }
    }
}
