using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A medal as the server keeps it: localized names and descriptions, the two images, weight,
    /// type and whether it is active.
    /// </summary>
    [Serializable]
    public class TMedal : TIdentifiableTransportObject
    {
        public TLocalizedString[] names;

        public TLocalizedString[] descriptions;

        public TFileStorageItem smallImage;

        public TFileStorageItem bigImage;

        public int weight;

        public TGuid medalType;

        public bool active;
    }

    /// <summary>
    /// A text in one language, by its language code.
    /// </summary>
    [Serializable]
    public class TLocalizedString : TBaseTransportObject
    {
        public string languageCode;

        public string text;
    }

    /// <summary>
    /// One row of the medal list: the medal in the default language, with the number of times it
    /// was awarded.
    /// </summary>
    [Serializable]
    public class TMedalsListItem : TIdentifiableTransportObject
    {
        public string name;

        public string description;

        public TFileStorageItem smallImage;

        public TFileStorageItem bigImage;

        public bool active;

        public int weight;

        public TGuid medalType;

        public int issuedCount;
    }

    /// <summary>
    /// The medal list's filter: a name mask, the types, a weight range and the status.
    /// </summary>
    [Serializable]
    public class TMedalsListFilter : TBaseFilter
    {
        public string medalName;

        public TGuid[] types;

        public TIntRange weight;

        public bool? status;
    }

    /// <summary>
    /// One award of a medal to a player.
    /// </summary>
    [Serializable]
    public class TPlayerAward : TIdentifiableTransportObject
    {
        public TGuid playerId;

        public string playerFace;

        public int? playerShortId;

        public string playerLogin;

        public TGuid medalId;

        public string medalName;

        public string granteeName;

        public DateTime? date;

        public string comment;
    }

    /// <summary>
    /// The player award list's filter: the award date, the player by login or short id, masks of
    /// the medal and grantee names, and the player and medal id lists of a drill-down.
    /// </summary>
    [Serializable]
    public class TPlayerAwardListFilter : TBaseFilter
    {
        public TDateTimeRange date;

        public TPlayerLogin login;

        public TPlayerShortId shortId;

        public string medalNameMask;

        public string granteeNameMask;

        public TGuid[] concretePlayerIds;

        public TGuid[] concreteMedalIds;
    }
}
