/*
 * Single-selection action that opens the quick-seat category window in edit mode for the selected
 * block. It passes the block's Guid and category Id to the shared category action logic, which
 * loads the category's init data first.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.Edit {
  public class ManageQuickSeatsAction : SingleSelectionAction {
    public override string GetCaption () {
      return "Manage quick seats";
    }

    protected override string Permission => "Manage quick seats";

    protected override void Execute (BLBase selectedObject) {
      var quickSeat = (QuickSeatBlockReport) selectedObject;

      new QuickSeatsCategoryActionLogic (quickSeat.Server).Edit (quickSeat.Guid, quickSeat.CategoryId);
    }
  }
}
