/*
 * Single-selection action that opens the tournament money adjustment flow for one player chosen in
 * a player summary list. CheckActionState hides it on servers without the satellites feature and
 * otherwise defers to the base. CheckState enables it only for registered players. Execute passes
 * the player and the row's server to the shared adjustment logic.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments
{
    internal class AdjustTournamentMoneyAction : SingleSelectionAction
    {
        public override string GetCaption() => "TM adjustment";

        /// <summary>
        /// Hidden unless the server has the satellites (tournament money) feature.
        /// </summary>
        public override ActionState CheckActionState(ActionArgs args) =>
            new FeaturesService(args.Controller.CurrentServer).HasFeature(FeatureKeys.SATELLITES) ? base.CheckActionState(args) : ActionState.Hidden;

        protected override string Permission => "Make TM adjustment (Player Explorer)";

        /// <summary>
        /// The cast assumes the selection is a BLPlayerSummaryInfo; any other row type throws
        /// InvalidCastException here.
        /// </summary>
        protected override bool CheckState(BLBase selectedObject) =>
            UserHelper.IsPlayerRegistered((BLPlayerSummaryInfo) selectedObject);

        protected override void Execute(BLBase selectedObject)
        {
            var summaryInfo = (BLPlayerSummaryInfo) selectedObject;
            // Takes the server stored on the selected row, while CheckActionState reads the
            // controller's current server.
            new TournamentMoneyAdjustmentActionLogic(summaryInfo.Player, summaryInfo.Server).Call();
        }
    }
}
