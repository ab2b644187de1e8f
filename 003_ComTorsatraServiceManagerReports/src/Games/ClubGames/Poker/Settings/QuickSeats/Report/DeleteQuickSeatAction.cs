/*
 * Single-selection action that deletes one quick-seat block after the user confirms in a question
 * dialog. It is always enabled and does nothing if the user declines.
 */
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report {
  internal class DeleteQuickSeatAction : SingleSelectionAction {
    public override string GetCaption () {
      return "Delete quick seat";
    }

    protected override string Permission => "Delete quick seat";

    protected override ActionState CheckActionState (BLBase selectedObject) {
      return ActionState.Normal;
    }

    protected override void Execute (BLBase selectedObject) {
      var quickSeat = (QuickSeatBlockReport) selectedObject;
      var shouldDelete = new DialogService ().ShowQuestionMessage ($"Dow you want to delete quick seat '{quickSeat.Name}'?\r\nThis action can not be reversed.");

      if (!shouldDelete) {
        return;
      }

      // Reached only after the user confirms. The block is removed by its Guid through a
      // repository bound to the selected object's server.
      new QuickSeatRepository (selectedObject.Server).DeleteQuickSeatBlock (quickSeat.Guid);
    }
  }
}
