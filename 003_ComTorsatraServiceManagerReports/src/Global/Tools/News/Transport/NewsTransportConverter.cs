/*
 * Converts news in both directions between the server transport form TNews and the client News
 * model. Reading goes through the private constructor, which takes link types from the session
 * constants cached for the server, picks a per-type content converter by the runtime type, and
 * builds the schedule. Writing goes through the static ConvertToTransport, which mirrors the
 * content dispatch and schedule mapping and adds the content format id. A content type missing
 * from either switch throws ArgumentOutOfRangeException.
 */
using System;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.TimeZone.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Banner.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.IconText;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.IconText.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.OrientedBanner;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.OrientedBanner.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.ShortFull;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.ShortFull.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Content.Text.Trasnsport;
using Com.Torsatra.ServiceManager.TransportLayer;
using NodaTime;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.News.Transport
{
    internal class NewsTransportConverter
    {
        private NewsTransportConverter(TNews transport, IServer server)
        {
            // The internal link types used by most content converters come from the constants
            // cached for this server in SessionDataCache.
            var constants = SessionDataCache.Instance[server].Constants;
            var content = CreateContentFromTransport(transport.content, constants.MessageInternalLinkTypes);
            // Null sites become an empty array and a null priority becomes 0, so News never
            // receives null for either.
            News = new News(transport.name, TLConverterBase.GetBaseGUID(transport.category), transport.sites ?? new string[0],
                CreateSchedule(transport.schedule), content, transport.priority ?? 0,
                transport.guid.GetBaseGUID())
                   {
                       UacRuleGuid = transport.uacRuleGuid.GetBaseGUID(),
                       UacRuleName = transport.uacRuleName
                   };
        }

        public News News { get; }

        /// <summary>
        /// Chooses the content converter from the runtime transport class. Oriented banner content
        /// is the only kind converted without the internal link types.
        /// </summary>
        private static INewsContent<Reports.Common.Localization.LocalizedContent> CreateContentFromTransport(TBaseNewsContent tContent,
            BLMessageInternalLinkTypes internalLinkTypes)
        {
            switch (tContent)
            {
                case TBannerNewsContent bannerContent:
                    return BannerNewsContentTransportConverter.CreateFromTransport(bannerContent, internalLinkTypes);
                case TIconTextNewsContent iconTextContent:
                    return IconTextNewsContentTransportConverter.CreateFromTransport(iconTextContent, internalLinkTypes);
                case TOrientedBannerNewsContent orientedBannerTransport:
                    return OrientedBannerNewsContentTransportConverter.CreateFromTransport(orientedBannerTransport);
                case TShortFullNewsContent shortFullNewsContent:
                    return ShortFullNewsContentTransportConverter.CreateFromTransport(shortFullNewsContent, internalLinkTypes);
                case TTextNewsContent textNewsContent:
                    return TextNewsContentTransportConverter.CreateFromTransport(textNewsContent, internalLinkTypes);
                // Any other TBaseNewsContent subclass ends up here. A new content type needs a
                // case both here and in CreateContentTransport.
                default:
                    throw new ArgumentOutOfRangeException($"Unknown transport content type: {tContent.GetType()}");
            }
        }

        /// <summary>
        /// Inverse of CreateContentFromTransport, matching on the model content class. Here too,
        /// oriented banner is the one case that ignores the link types.
        /// </summary>
        private static TBaseNewsContent CreateContentTransport(INewsContent<Reports.Common.Localization.LocalizedContent> newsContent,
            BLMessageInternalLinkTypes internalLinkTypes)
        {
            switch (newsContent)
            {
                case BannerNewsContent bannerNewsContent:
                    return BannerNewsContentTransportConverter.CreateTransport(bannerNewsContent, internalLinkTypes);
                case IconTextNewsContent iconTextContent:
                    return IconTextNewsContentTransportConverter.CreateTransport(iconTextContent, internalLinkTypes);
                case OrientedBannerNewsContent orientedBannerContent:
                    return OrientedBannerNewsContentTransportConverter.CreateTransport(orientedBannerContent);
                case ShortFullNewsContent shortFullNewsContent:
                    return ShortFullNewsContentTransportConverter.CreateTransport(shortFullNewsContent, internalLinkTypes);
                case TextNewsContent textNewsContent:
                    return TextNewsContentTransportConverter.CreateTransport(textNewsContent, internalLinkTypes);
                default:
                    throw new ArgumentOutOfRangeException($"Unknown news content type: {newsContent.GetType()}");
            }
        }

        /// <summary>
        /// Maps the model back to TNews. An empty Faces collection is sent as null sites, which
        /// reverses the constructor's null-to-empty rule. The content format GUID comes from a
        /// NewsContentFormatEnumConverter built over the given formats.
        /// </summary>
        public static TNews ConvertToTransport(News news, ContentFormats contentFormats,
            BLMessageInternalLinkTypes internalLinkTypes) =>
            new TNews
            {
                guid = TLConverter.PrepareGuid(news.Id),
                name = news.Name,
                category = TLConverter.PrepareGuid(news.Category),
                sites = news.Faces.Any() ? news.Faces.ToArray() : null,
                uacRuleGuid = TLConverter.PrepareGuid(news.UacRuleGuid),
                // uacRuleName server don't need it
                schedule = ConvertToTransport(news.Schedule),
                contentFormat = TLConverter.PrepareGuid(new NewsContentFormatEnumConverter(contentFormats).CreateId(news.Content.ContentFormat)),
                content = CreateContentTransport(news.Content, internalLinkTypes),
                priority = news.Priority
            };

        /// <summary>
        /// Rebuilds a schedule from transport. The archive date is read as nullable, while the
        /// publish date and time zone are always created.
        /// </summary>
        public static NewsSchedule CreateSchedule(TNewsSchedule transport)
        {
            var publishDate = transport.publishDate.Create();
            LocalDateTime? archiveDate = transport.archiveDate.CreateNullable();
            var timeZone = transport.timezone.Create();

            // ShowOnDays is built when any restriction is present: a non-empty day list, a from
            // time or a to time. For example, if daysOfWeek is empty but fromTime is set,
            // NewsShowOnDays is still created, with the days taken from GetWeekDays as given. If
            // all three are missing, ShowOnDays is null.
            return new NewsSchedule(publishDate, archiveDate, timeZone)
            {
                ShowOnDays = (transport.daysOfWeek != null && transport.daysOfWeek.Any()) || transport.fromTime != null || transport.toTime != null
                    ? new NewsShowOnDays(TLConverter.GetWeekDays(transport.daysOfWeek), transport.fromTime.Create(), transport.toTime.Create())
                    : null
            };

        }

        /// <summary>
        /// Inverse of CreateSchedule. The archive date, publish date and time zone are always
        /// written, and the day and time fields depend on ShowOnDays.
        /// </summary>
        private static TNewsSchedule ConvertToTransport(NewsSchedule schedule)
        {
            var transport = new TNewsSchedule
            {
                archiveDate = schedule.ArchiveDate.ConvertToTransport(),
                publishDate = schedule.PublishDate.ConvertToTransport(),
                timezone = schedule.TimeZone.ConvertToTransport()
            };

            var showOnDays = schedule.ShowOnDays;
            if (showOnDays != null)
            {
                transport.daysOfWeek = TLConverter.PrepareWeekDays(showOnDays.WeekDays);
                transport.fromTime = showOnDays.FromTime.ConvertToTransport();
                transport.toTime = showOnDays.ToTime.ConvertToTransport();
            }
            else
            {
                // With no ShowOnDays, the days go out as an empty array rather than null and both
                // times as null. CreateSchedule reads that combination back as a null ShowOnDays,
                // so the round trip keeps it absent.
                transport.daysOfWeek = Array.Empty<int>();
                transport.fromTime = null;
                transport.toTime = null;
            }

            return transport;
        }
    }
}
