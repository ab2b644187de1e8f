/*
 * Holds the logic shared by the activate and deactivate actions. A subclass supplies the target
 * Status, and the action touches only selected blocks whose status is the opposite one. It is
 * enabled when every selected block shares one category and at least one block can change. Execute
 * sends the Guids of those blocks to the repository in a single call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.ChangeStatus {
  internal abstract class BaseActivateQuickSeatAction : MultiSelectionReportAction {
    protected abstract QuickSeatBlockStatus Status { get; }

    protected override bool CheckState (IList<BLBase> selectedObjects) {
      var quickSeatBlocks = selectedObjects.Cast<QuickSeatBlockReport> ().ToList ();

      return CheckBlocksHaveSameCategory (quickSeatBlocks) && GetQuickBlocks (quickSeatBlocks).Any ();
    }

    private static bool CheckBlocksHaveSameCategory (IReadOnlyList<QuickSeatBlockReport> blocks) {
      // An empty selection yields zero distinct categories, so the check fails; blocks from two
      // categories yield 2 and also fail.
      return blocks.Select (quickSeatBlock => quickSeatBlock.CategoryId).Distinct ().Count () == 1;
    }

    protected override void Execute (IList<BLBase> selectedObjects, IServer server) {
      var quickSeatBlocks = selectedObjects.Cast<QuickSeatBlockReport> ().ToList ();

      var quickSeatIdList = GetQuickBlocks (quickSeatBlocks).Select (quickSeatsReport => quickSeatsReport.Guid).ToList ();

      new QuickSeatRepository (server).SetQuickSeatBlocksStatus (quickSeatIdList, Status);
    }

    private static QuickSeatBlockStatus InvertStatus (QuickSeatBlockStatus status) {
      switch (status) {
      case QuickSeatBlockStatus.Active:
        return QuickSeatBlockStatus.Inactive;
      case QuickSeatBlockStatus.Inactive:
        return QuickSeatBlockStatus.Active;
      default:
        throw new ArgumentOutOfRangeException (nameof(status), status, null);
      }
    }

    private IEnumerable<QuickSeatBlockReport> GetQuickBlocks (IReadOnlyList<QuickSeatBlockReport> blocks) {
      // InvertStatus is applied to the target Status, so a subclass returning anything other than
      // Active or Inactive makes this throw.
      return blocks.Where (block => block.Status == InvertStatus (Status));
    }
  }
}
