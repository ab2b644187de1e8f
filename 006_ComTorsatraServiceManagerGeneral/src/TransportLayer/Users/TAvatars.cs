using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// An avatar of a pack: its id (null for a new one), file name and image.
    /// </summary>
    [Serializable]
    public class TAvatarContent : TBaseTransportObject
    {
        public TGuid id;

        public string name;

        public TFileStorageItem image;
    }

    /// <summary>
    /// A pack of avatars players get: a standard one with its name and publish schedule, or the
    /// system one, and its status.
    /// </summary>
    [Serializable]
    public class TAvatarsPack : TIdentifiableTransportObject
    {
        public string name;

        public bool system;

        public TGuid status;

        public TLocalDateTime publishDate;

        public TLocalDateTime archiveDate;

        public TTimezone timezone;

        public TAvatarContent[] avatars;
    }

    /// <summary>
    /// Publishes avatar packs, with an archive date in a time zone or without one.
    /// </summary>
    [Serializable]
    public class TPublishAvatarPacksArgs : TBaseTransportObject
    {
        public TGuid[] ids;

        public TLocalDateTime archiveDate;

        public TTimezone timezone;
    }

    /// <summary>
    /// The avatar packs report's filter: a name mask and the statuses.
    /// </summary>
    [Serializable]
    public class TAvatarsPacksFilter : TBaseFilter
    {
        public string name;

        public TGuid[] status;
    }

    /// <summary>
    /// The ids of the statuses of avatar packs.
    /// </summary>
    [Serializable]
    public class TAvatarsPackStatusIds : TBaseTransportObject
    {
        public TGuid draft;

        public TGuid published;

        public TGuid archived;

        public TGuid deleted;
    }
}
