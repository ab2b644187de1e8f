/*
 * Single-selection action that opens the quick-seat category window and starts a clone of the
 * selected block. It passes the block's Guid and category Id to the shared category action logic,
 * which loads the category's init data first.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.Edit {
  internal class CloneQuickSeatAction : SingleSelectionAction {
    public override string GetCaption () {
      return "Clone quick seat";
    }

    protected override string Permission => "Clone quick seat";

    protected override void Execute (BLBase selectedObject) {
      var quickSeat = (QuickSeatBlockReport) selectedObject;

      new QuickSeatsCategoryActionLogic (quickSeat.Server).Clone (quickSeat.Guid, quickSeat.CategoryId);
    }
  }
}
