/*
 * Concrete action that sets the selected quick-seat blocks to Active; the base class limits it to
 * blocks that are currently Inactive.
 */
using Com.Torsatra.ServiceManager.Reports.Registrators;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats.Report.ChangeStatus {
  internal class ActivateQuickSeatAction : BaseActivateQuickSeatAction {
    public override string GetCaption () {
      return "Activate quick seat";
    }

    protected override string Permission => "Activate quick seat";
    protected override QuickSeatBlockStatus Status => QuickSeatBlockStatus.Active;
  }
}
