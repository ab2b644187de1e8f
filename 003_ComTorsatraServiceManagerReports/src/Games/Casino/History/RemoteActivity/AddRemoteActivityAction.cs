/*
 * Offers "Add remote activity" for one selected player summary row. When run, it hands the row's
 * player and server to AddRemoteActivityActionLogic, whose Call does the rest.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.History.RemoteActivity
{
    /// <summary>
    /// Records an activity of the player of a summary row in a remote system.
    /// </summary>
    internal class AddRemoteActivityAction : SingleSelectionAction
    {
        protected override string Permission => "Add remote activity (Player Explorer)";

        public override string GetCaption() => "Add remote activity";

        /// <summary>
        /// A selection that is not a BLPlayerSummaryInfo gives null, and so does one without a
        /// player; both give false.
        /// </summary>
        protected override bool CheckState(BLBase selectedObject) =>
            (selectedObject as BLPlayerSummaryInfo)?.Player != null;

        protected override void Execute(BLBase selectedObject)
        {
            // The direct cast throws for any other type, and CheckState accepts only
            // BLPlayerSummaryInfo.
            var summaryInfo = (BLPlayerSummaryInfo)selectedObject;
            new AddRemoteActivityActionLogic(summaryInfo.Player, summaryInfo.Server).Call();
        }
    }
}
