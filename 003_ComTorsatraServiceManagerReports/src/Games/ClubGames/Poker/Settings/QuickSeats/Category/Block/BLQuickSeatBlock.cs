using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Global.Tools.Common.InternalLinks;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block
{
    /// <summary>
    /// A quick seat block as its category editor edits it. A block not yet saved has no Guid.
    /// </summary>
    public class BLQuickSeatBlock
    {
        public BLBaseGUID Guid { get; set; }

        public BLBaseGUID CategoryId { get; set; }

        public int Order { get; set; }

        public string Name { get; set; }

        public QuickSeatBlockType BlockType { get; set; }

        public QuickSeatBlockStatus Status { get; set; }

        /// <summary>
        /// The players filter; null for all players.
        /// </summary>
        public BLBaseGUID AccessRuleId { get; set; }

        /// <summary>
        /// The names of the games the block offers.
        /// </summary>
        public IReadOnlyList<string> Games { get; set; } = new string[0];

        public string Tag { get; set; }

        /// <summary>
        /// The game attributes by name: true to include, false to exclude.
        /// </summary>
        public IReadOnlyDictionary<string, bool> Attributes { get; set; } = new Dictionary<string, bool>();

        public InternalLink Link { get; set; }

        /// <summary>
        /// A copy with the same fields; the lists are shared, as they are replaced, never changed.
        /// </summary>
        public BLQuickSeatBlock Clone()
        {
            return (BLQuickSeatBlock)MemberwiseClone();
        }
    }

    /// <summary>
    /// Builds quick seat blocks from their transports and back, with the server's ids of block
    /// types, statuses and link types.
    /// </summary>
    public static class QuickSeatBlockTransportConverter
    {
        public static BLQuickSeatBlock Create(TQuickSeatBlock transport, BLConstants constants)
        {
            return new BLQuickSeatBlock
            {
                Guid = transport.guid.GetBaseGUID(),
                CategoryId = transport.categoryId.GetBaseGUID(),
                Order = transport.order,
                Name = transport.name,
                BlockType = new QuickSeatBlockTypeEnumConverter(constants.QuickSeatBlockTypes).CreateEnum(transport.blockType),
                Status = new QuickSeatBlockStatusEnumConverter(constants.QuickSeatBlockStatuses).CreateEnum(transport.status),
                AccessRuleId = transport.accessRuleId.GetBaseGUID(),
                Games = transport.games ?? new string[0],
                Tag = transport.tag,
                Attributes = TLConverter.ConvertToDictionaryAttributes(transport.attributes),
                Link = new InternalLinkTypeConverter(constants.MessageInternalLinkTypes).Create(transport.link)
            };
        }

        public static TQuickSeatBlock ConvertToTransport(BLQuickSeatBlock block, BLConstants constants)
        {
            return new TQuickSeatBlock
            {
                guid = TLConverter.PrepareGuid(block.Guid),
                categoryId = TLConverter.PrepareGuid(block.CategoryId),
                order = block.Order,
                name = block.Name,
                blockType = TLConverter.PrepareGuid(new QuickSeatBlockTypeEnumConverter(constants.QuickSeatBlockTypes).CreateId(block.BlockType)),
                status = TLConverter.PrepareGuid(new QuickSeatBlockStatusEnumConverter(constants.QuickSeatBlockStatuses).CreateId(block.Status)),
                accessRuleId = TLConverter.PrepareGuid(block.AccessRuleId),
                games = block.Games.ToArray(),
                tag = block.Tag,
                attributes = block.Attributes.Select(pair => new TQuickSeatGameAttribute { name = pair.Key, include = pair.Value }).ToArray(),
                link = new InternalLinkTypeConverter(constants.MessageInternalLinkTypes).ConvertToTransport(block.Link)
            };
        }
    }
}
