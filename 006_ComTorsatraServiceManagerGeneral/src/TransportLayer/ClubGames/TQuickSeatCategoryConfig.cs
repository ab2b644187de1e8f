using System;

namespace Com.Torsatra.ServiceManager.TransportLayer
{
    /// <summary>
    /// What the blocks of a quick seat category may be: its name, the kinds of block it allows and,
    /// per kind, the fields a block of it has.
    /// </summary>
    [Serializable]
    public class TQuickSeatCategoryConfig : TIdentifiableTransportObject
    {
        public string name;

        public TGuid[] allowedBlockTypes;

        public TQuickSeatBlockConfig[] blockConfigs;
    }

    /// <summary>
    /// The fields (ids of TQuickSeatBlockFieldIds) that a block of the kind has.
    /// </summary>
    [Serializable]
    public class TQuickSeatBlockConfig : TBaseTransportObject
    {
        public TGuid blockType;

        public TGuid[] fields;
    }

    /// <summary>
    /// The server's ids of the fields a quick seat block may have.
    /// </summary>
    [Serializable]
    public class TQuickSeatBlockFieldIds : TBaseTransportObject
    {
        public TGuid games;

        public TGuid attributes;

        public TGuid tag;

        public TGuid accessRule;

        public TGuid link;
    }

    /// <summary>
    /// A quick seat block as its category editor reads and saves it: the list row's fields with the
    /// players filter's id and the link the block leads to.
    /// </summary>
    [Serializable]
    public class TQuickSeatBlock : TQuickSeatBlockListItem
    {
        public TGuid accessRuleId;

        public TInternalLink link;
    }

    /// <summary>
    /// The blocks of a category, in their order, in place of those kept.
    /// </summary>
    [Serializable]
    public class TSaveQuickSeatBlocksArgs : TBaseTransportObject
    {
        public TGuid categoryId;

        public TQuickSeatBlock[] blocks;
    }
}
