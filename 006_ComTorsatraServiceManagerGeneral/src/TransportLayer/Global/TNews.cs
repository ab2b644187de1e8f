using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// The ids of the areas an access rule applies to.
    /// </summary>
    [Serializable]
    public class TUserAccessAreas : TBaseTransportObject
    {
        public TGuid newsPlayersFilter;

        public TGuid promoCodePlayersFilter;

        public TGuid pokerTables;
    }

    /// <summary>
    /// The ids of the formats of a news record's content.
    /// </summary>
    [Serializable]
    public class TContentFormats : TBaseTransportObject
    {
        public TGuid banner;

        public TGuid iconText;

        public TGuid orientedBanner;

        public TGuid shortFull;

        public TGuid text;
    }

    /// <summary>
    /// The ids of the kinds of link inside the client a message may lead to.
    /// </summary>
    [Serializable]
    public class TMessageInternalLinkTypes : TBaseTransportObject
    {
        public TGuid url;

        public TGuid game;

        public TGuid cashier;
    }

    /// <summary>
    /// A news category the server offers: the content formats and link types it allows, and the
    /// access area of its players filter (none for a category shown to every player).
    /// </summary>
    [Serializable]
    public class TNewsType : TBaseTransportObject
    {
        public TGuid code;

        public TGuid[] contentFormats;

        public TGuid[] linkTypes;

        public TGuid userAccessArea;
    }

    /// <summary>
    /// A parameter a news text may hold, by its tag.
    /// </summary>
    [Serializable]
    public class TNewsTextParameter : TBaseTransportObject
    {
        public string tag;

        public string description;
    }

    /// <summary>
    /// When a news record shows: published and archived at local dates of a time zone, and, with
    /// days of week or times, only on those days between those times.
    /// </summary>
    [Serializable]
    public class TNewsSchedule : TBaseTransportObject
    {
        public TLocalDateTime publishDate;

        public TLocalDateTime archiveDate;

        public TTimezone timezone;

        public int[] daysOfWeek;

        public TLocalTime fromTime;

        public TLocalTime toTime;
    }

    /// <summary>
    /// A news record.
    /// </summary>
    [Serializable]
    public class TNews : TIdentifiableTransportObject
    {
        public string name;

        public TGuid category;

        public string[] sites;

        public TGuid uacRuleGuid;

        public string uacRuleName;

        public TNewsSchedule schedule;

        public TGuid contentFormat;

        public TBaseNewsContent content;

        public int? priority;
    }

    /// <summary>
    /// One row of the news list.
    /// </summary>
    [Serializable]
    public class TNewsListItem : TIdentifiableTransportObject
    {
        public string newsName;

        public TGuid category;

        public TGuid status;

        public int priority;

        public string[] sites;

        public string usersFilter;

        public TNewsSchedule schedule;

        public DateTime? publishDate;

        public DateTime? plannedPublishDate;

        public DateTime? archiveDate;

        public DateTime? plannedArchiveDate;

        public DateTime? creationDate;

        public TInitiator creator;
    }

    /// <summary>
    /// The news list's filter.
    /// </summary>
    [Serializable]
    public class TNewsListFilter : TBaseFilter
    {
        public string newsName;

        public TGuid[] categories;

        public TGuid[] statuses;
    }

    /// <summary>
    /// Publishes news records, archiving them at a local date of a time zone when one is given.
    /// </summary>
    [Serializable]
    public class TPublishNewsArgs : TBaseTransportObject
    {
        public TGuid[] newsGuids;

        public TLocalDateTime archiveDate;

        public TTimezone archiveDateTimezone;
    }

    /// <summary>
    /// A link inside the client: its kind and its target (an address, a game name).
    /// </summary>
    [Serializable]
    public class TInternalLink : TBaseTransportObject
    {
        public TGuid type;

        public string target;
    }

    /// <summary>
    /// The base of the contents of a news record, one per content format.
    /// </summary>
    [Serializable]
    public abstract class TBaseNewsContent : TBaseTransportObject
    {
    }

    /// <summary>
    /// A news text in one language: a title and an HTML text, with a link.
    /// </summary>
    [Serializable]
    public class TTextNewsLocalizedContent : TBaseTransportObject
    {
        public string languageCode;

        public string title;

        public string text;

        public TInternalLink link;
    }

    [Serializable]
    public class TTextNewsContent : TBaseNewsContent
    {
        public TTextNewsLocalizedContent[] localizedContents;
    }

    /// <summary>
    /// A short and a full text in one language, with a title and a link.
    /// </summary>
    [Serializable]
    public class TShortFullNewsLocalizedContent : TBaseTransportObject
    {
        public string languageCode;

        public string title;

        public string shortText;

        public string fullText;

        public TInternalLink link;
    }

    [Serializable]
    public class TShortFullNewsContent : TBaseNewsContent
    {
        public TShortFullNewsLocalizedContent[] localizedContents;
    }

    /// <summary>
    /// An icon with a title and a text in one language, with a link.
    /// </summary>
    [Serializable]
    public class TIconTextNewsLocalizedContent : TBaseTransportObject
    {
        public string languageCode;

        public TFileStorageItem icon;

        public string title;

        public string text;

        public TInternalLink link;
    }

    [Serializable]
    public class TIconTextNewsContent : TBaseNewsContent
    {
        public TIconTextNewsLocalizedContent[] localizedContents;
    }

    /// <summary>
    /// A banner image in one language, with a link.
    /// </summary>
    [Serializable]
    public class TBannerNewsLocalizedContent : TBaseTransportObject
    {
        public string languageCode;

        public TFileStorageItem image;

        public TInternalLink link;
    }

    [Serializable]
    public class TBannerNewsContent : TBaseNewsContent
    {
        public TBannerNewsLocalizedContent[] localizedContents;
    }

    /// <summary>
    /// A banner in one language with an image for each screen orientation; it leads nowhere.
    /// </summary>
    [Serializable]
    public class TOrientedBannerNewsLocalizedContent : TBaseTransportObject
    {
        public string languageCode;

        public TFileStorageItem landscapeImage;

        public TFileStorageItem portraitImage;
    }

    [Serializable]
    public class TOrientedBannerNewsContent : TBaseNewsContent
    {
        public TOrientedBannerNewsLocalizedContent[] localizedContents;
    }
}
