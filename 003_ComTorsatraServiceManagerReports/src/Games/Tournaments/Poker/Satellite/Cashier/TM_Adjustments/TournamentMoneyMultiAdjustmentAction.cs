/*
 * Multi-selection counterpart of AdjustTournamentMoneyAction. It has the same caption and
 * satellites feature check but its own mass-adjustment permission. It runs one adjustment flow for
 * all selected players together.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Registrators;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Ajustments;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.SummaryInfo;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Satellite.Cashier.TM_Adjustments
{
    internal class TournamentMoneyMultiAdjustmentAction : MultiSelectionReportAction
    {
        public override string GetCaption() => "TM adjustment";

        /// <summary>
        /// Hidden unless the server has the satellites (tournament money) feature.
        /// </summary>
        public override ActionState CheckActionState(ActionArgs args) =>
            new FeaturesService(args.Controller.CurrentServer).HasFeature(FeatureKeys.SATELLITES) ? base.CheckActionState(args) : ActionState.Hidden;

        protected override string Permission => "Make mass TM adjustment";

        /// <summary>
        /// Enabled only if every selected row is a registered player. All returns true for an empty
        /// selection, and a row of any other type throws during the cast.
        /// </summary>
        protected override bool CheckState(IList<BLBase> selectedObjects) =>
            selectedObjects.Cast<BLPlayerSummaryInfo>().All(UserHelper.IsPlayerRegistered);

        protected override void Execute(IList<BLBase> selectedObjects, IServer server)
        {
            // Uses the server passed in by the base rather than one read from a row. ToList
            // materialises the players so the logic receives a fixed list.
            new TournamentMoneyAdjustmentActionLogic(
                selectedObjects.Cast<BLPlayerSummaryInfo>().Select(info => info.Player).ToList(),
                server).Call();
        }
    }
}
