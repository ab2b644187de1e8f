/*
 * Builds a quick-seat category's settings from its transport object. The allowed block types are
 * converted to enum values. Each transport block config is wrapped and indexed by its block type,
 * so callers can fetch one block's config by type. Asking for a type that has no config throws
 * rather than returning null.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Config {
  public class QuickSeatCategoryConfig : BLBaseIdentifiableObject<TQuickSeatCategoryConfig> {
    private readonly IReadOnlyDictionary<QuickSeatBlockType, QuickSeatBlockConfig> blockConfigs;

    public QuickSeatCategoryConfig (TQuickSeatCategoryConfig transport, QuickSeatBlockTypeIds quickSeatBlockTypeIds, QuickSeatBlockFieldIds quickSeatBlockFieldIds) : base (transport) {
      AllowedBlockTypes = new QuickSeatBlockTypeEnumConverter (quickSeatBlockTypeIds).CreateEnumList (transport.allowedBlockTypes);

      // ToDictionary throws if two block configs report the same BlockType, so each type may
      // appear at most once in the transport data.
      blockConfigs = transport.blockConfigs.Select (tQuickSeatBlockConfig => new QuickSeatBlockConfig (tQuickSeatBlockConfig, quickSeatBlockTypeIds, quickSeatBlockFieldIds)).ToDictionary (blockConfig => blockConfig.BlockType);

      Name = transport.name;
    }

    public IReadOnlyList<QuickSeatBlockType> AllowedBlockTypes { get; }
    public string Name { get; }

    public QuickSeatBlockConfig GetQuickSeatBlockConfig (QuickSeatBlockType quickSeatBlockType) {
      if (!blockConfigs.ContainsKey (quickSeatBlockType)) {
        throw new TorsatraException ($"Cant find config for block type: {quickSeatBlockType}");
      }

      return blockConfigs[quickSeatBlockType];
    }
  }
}
