using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Config {
  /// <summary>
  /// A field a quick seat block may have besides its name and status.
  /// </summary>
  public enum QuickSeatBlockField {
    Games,
    Attributes,
    Tag,
    AccessRule,
    Link
  }

  /// <summary>
  /// Maps each field of a quick seat block to the server's id of it and back.
  /// </summary>
  public class QuickSeatBlockFieldEnumConverter : GuidEnumConverter<QuickSeatBlockField> {
    public QuickSeatBlockFieldEnumConverter (QuickSeatBlockFieldIds ids) : base (new Dictionary<QuickSeatBlockField, BLBaseGUID> {
      { QuickSeatBlockField.Games, ids.Games },
      { QuickSeatBlockField.Attributes, ids.Attributes },
      { QuickSeatBlockField.Tag, ids.Tag },
      { QuickSeatBlockField.AccessRule, ids.AccessRule },
      { QuickSeatBlockField.Link, ids.Link }
    }) {
    }
  }

  /// <summary>
  /// Which fields a block of one kind has in a category.
  /// </summary>
  public class QuickSeatBlockConfig {
    public QuickSeatBlockConfig (TQuickSeatBlockConfig transport, QuickSeatBlockTypeIds quickSeatBlockTypeIds, QuickSeatBlockFieldIds quickSeatBlockFieldIds) {
      BlockType = new QuickSeatBlockTypeEnumConverter (quickSeatBlockTypeIds).CreateEnum (transport.blockType);
      Fields = new QuickSeatBlockFieldEnumConverter (quickSeatBlockFieldIds).CreateEnumList (transport.fields);
    }

    public QuickSeatBlockType BlockType { get; }

    public IReadOnlyList<QuickSeatBlockField> Fields { get; }

    public bool HasField (QuickSeatBlockField field) {
      return Fields.Contains (field);
    }
  }
}
