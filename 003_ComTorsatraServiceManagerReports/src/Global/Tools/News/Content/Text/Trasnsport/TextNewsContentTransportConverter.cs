/*
 * Converts plain-text news content between its model and its transport form, one variant per
 * language, each with a title, a text and an internal link. Both directions use a link converter
 * built from the server's link types.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.Languages;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text.Trasnsport
{
    /// <summary>
    /// Turns the Text content into its transport and back, a variant per language.
    /// </summary>
    internal static class TextNewsContentTransportConverter
    {
        public static TextNewsContent CreateFromTransport(TTextNewsContent transport, BLMessageInternalLinkTypes internalLinkTypes)
        {
            // One converter serves all variants of this call.
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            // A null variant array reads as content with no variants.
            return new TextNewsContent((transport.localizedContents ?? new TTextNewsLocalizedContent[0]).Select(content =>
                new TextNewsLocalizedContent(new LanguageCode(content.languageCode), content.title, content.text, links.Create(content.link))));
        }

        /// <summary>
        /// Language codes are written back as their code string, and each link goes through the
        /// converter.
        /// </summary>
        public static TTextNewsContent CreateTransport(TextNewsContent newsContent, BLMessageInternalLinkTypes internalLinkTypes)
        {
            var links = new InternalLinkTypeConverter(internalLinkTypes);
            // ToArray builds the array at once, so the transport holds no lazy query over the
            // model.
            return new TTextNewsContent
            {
                localizedContents = newsContent.LocalizedContents.Select(content => new TTextNewsLocalizedContent
                {
                    languageCode = content.LanguageCode.Code,
                    title = content.Title,
                    text = content.Text,
                    link = links.ConvertToTransport(content.Link)
                }).ToArray()
            };
        }
    }
}
