/*
 * Report row for one quick-seat block, filled from a transport list item. The constructor resolves
 * the category name from session data, converts the block type and status Guids to enums, and
 * looks up the status text in a server dictionary. Only list and wizard block types get games,
 * currencies, tag and attributes, which are resolved through a game service chosen for the block
 * type. Column order comes from GetOrderProperties, and the actions read CategoryId, Status and
 * Guid from this row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.Games;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Category.Block.Filters;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CurrencyFilter;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.TransportLayer;
using Com.Torsatra.ServiceManager.Utils;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report {
  [ClassVersion ("1.7")]
  internal class QuickSeatBlockReport : BLReportBase {
    [DisplayText ("Category"), CommonCategory, GroupBy (0)]
    public string Category { get; }

    [DisplayText ("Order"), CommonCategory, DefaultHidden, Sort]
    public int Order { get; }

    [DisplayText ("Name"), CommonCategory]
    public string Name { get; }

    [DisplayText ("Type"), CommonCategory]
    public string QuickSeatType { get; }

    [DisplayText ("Status"), CommonCategory]
    public string StatusString { get; }

    [DisplayText ("Players filter"), CommonCategory]
    public string AccessRule { get; }

    [DisplayText ("Game"), CommonCategory]
    public IReadOnlyList<string> Games { get; }

    [DisplayText ("Tag filter"), CommonCategory]
    public string Tag { get; }

    [DisplayText ("Attribute"), CommonCategory]
    public QuickSeatAttributes Attributes { get; }

    [DisplayText ("Currency"), CommonCategory] [Feature (FeatureKeys.MULTIPLE_GENERAL_WALLETS)]
    public IReadOnlyList<string> Currencies { get; }

    //used for navigate to category in actions
    public BLBaseGUID CategoryId { get; }
    public QuickSeatBlockStatus Status { get; }

    protected QuickSeatBlockReport (TQuickSeatBlockListItem transport, IServer server) : base (transport, server) {
      // Rows for deleted blocks stop here, leaving every property below at its default, with null
      // strings and lists.
      if (StatusState == ObjectStatus.Deleted) {
        return;
      }

      CategoryId = TLConverter.GetBaseGUID (transport.categoryId);
      Category = SessionData.QuickSeatCategories[CategoryId].Name;

      Order = transport.order;
      Name = transport.name;

      // blockType only picks the branch and the game service below; the displayed type text comes
      // straight from the transport.
      var blockType = new QuickSeatBlockTypeEnumConverter (Constants.QuickSeatBlockTypes).CreateEnum (TLConverter.GetBaseGUID (transport.blockType));
      QuickSeatType = transport.typeDescription;

      var statusId = TLConverter.GetBaseGUID (transport.status);
      Status = new QuickSeatBlockStatusEnumConverter (Constants.QuickSeatBlockStatuses).CreateEnum (statusId);
      // Status holds the enum used by the status actions, while StatusString is the display text
      // keyed by the same status Guid.
      StatusString = ServerDictionaries.GetDictionary ("DYID_QUICKSEAT_BLOCK_STATUS")[statusId];

      AccessRule = transport.accessRuleName;

      // For other block types, Games, Currencies, Tag and Attributes stay null.
      if (QuickSeatBlockTypes.IsListType (blockType) || QuickSeatBlockTypes.IsWizardType (blockType)) {
        var gamesService = new QuickSeatGamesServicesFactory (server).GetGameService (blockType);
        var filteredGames = gamesService.GetSortedGames (transport.games);

        // Distinct drops repeated captions, so two games with one caption show once, in the order
        // of the sorted game list.
        Games = filteredGames.Select (game => game.Caption).Distinct ().ToList ();
        Currencies = GetCurrencies (filteredGames);

        Tag = transport.tag;

        var (includeAttributes, excludeAttributes) = gamesService.SplitGameAttributes (TLConverter.ConvertToDictionaryAttributes (transport.attributes));
        Attributes = new QuickSeatAttributes (includeAttributes, excludeAttributes);
      }
    }

    private QuickSeatBlockReport () {
    }

    /// <summary>
    /// Collects each distinct wallet of the games and resolves them to wallet types through session
    /// data. It returns their short names ordered by wallet attribute.
    /// </summary>
    private IReadOnlyList<string> GetCurrencies (IReadOnlyList<BLBaseGame> games) {
      var gameWalletIds = games.Select (game => game.Wallet).Distinct ().ToList ();

      return SessionData.GetWalletTypes (gameWalletIds).Values
        .OrderBy (walletId => WalletAttributeSorter.OrderBy (walletId.WalletAttribute))
        .Select (wallet => wallet.ShortName).ToList ();
    }

    public override string GetCaption () {
      return "Quick seat";
    }

    /// <summary>
    /// Column order differs from declaration order here: Attributes comes before Tag.
    /// </summary>
    public override string[] GetOrderProperties () {
      return new[] {
        nameof(Category), nameof(Order), nameof(Name), nameof(QuickSeatType), nameof(StatusString), nameof(AccessRule), nameof(Games), nameof(Attributes), nameof(Tag), nameof(Currencies)
      };
    }
  }
}
