/*
 * Concrete action that sets the selected quick-seat blocks to Inactive; the base class limits it
 * to blocks that are currently Active.
 */
using Com.Torsatra.ServiceManager.Reports.Registrators;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.ChangeStatus {
  internal class DeactivateQuickSeatAction : BaseActivateQuickSeatAction {
    public override string GetCaption () {
      return "Deactivate quick seat";
    }

    protected override string Permission => "Deactivate quick seat";
    protected override QuickSeatBlockStatus Status => QuickSeatBlockStatus.Inactive;
  }
}
