using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// A row of the quick seat block list: a block of a quick seat category with its order, name,
    /// type, status, players filter, games, tag and game attributes.
    /// </summary>
    [Serializable]
    public class TQuickSeatBlockListItem : TIdentifiableTransportObject
    {
        public TGuid categoryId;

        public int order;

        public string name;

        public TGuid blockType;

        public string typeDescription;

        public TGuid status;

        public string accessRuleName;

        public string[] games;

        public string tag;

        public TQuickSeatGameAttribute[] attributes;
    }

    /// <summary>
    /// A game attribute a quick seat block includes (include set) or excludes.
    /// </summary>
    [Serializable]
    public class TQuickSeatGameAttribute : TBaseTransportObject
    {
        public string name;

        public bool include;
    }

    /// <summary>
    /// Filter of the quick seat block list: the category (all when null), a part of the block name
    /// and the status (all when null).
    /// </summary>
    [Serializable]
    public class TQuickSeatBlockFilter : TBaseFilter
    {
        public TGuid categoryId;

        public string name;

        public TGuid status;
    }

    /// <summary>
    /// Sets the status of the quick seat blocks with the ids.
    /// </summary>
    [Serializable]
    public class TSetQuickSeatBlocksStatusArgs : TBaseTransportObject
    {
        public TGuid[] ids;

        public TGuid status;
    }

    /// <summary>
    /// A quick seat category as the session data names it.
    /// </summary>
    [Serializable]
    public class TQuickSeatCategory : TBaseTransportObject
    {
        public TGuid guid;

        public string name;
    }

    /// <summary>
    /// The server's ids of the kinds of quick seat block.
    /// </summary>
    [Serializable]
    public class TQuickSeatBlockTypeIds : TBaseTransportObject
    {
        public TGuid list;

        public TGuid wizard;

        public TGuid banner;
    }

    /// <summary>
    /// The server's ids of the statuses of quick seat blocks.
    /// </summary>
    [Serializable]
    public class TQuickSeatBlockStatusIds : TBaseTransportObject
    {
        public TGuid active;

        public TGuid inactive;
    }
}
