/*
 * Single-selection action captioned View payout table. It casts the selection to a payout table
 * list item and passes the item's structure type id and guid to ViewPokerPayoutTableActionLogic on
 * the item's server. Unlike the edit action, it overrides no state check.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables
{
    internal class ViewPayoutTableAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "View payout table";
        }

        protected override string Permission => "View poker payout table";

        protected override void Execute(BLBase selectedObject)
        {
            var payoutTableListItem = (BLPayoutTablesListItem) selectedObject;
            var logic = new ViewPokerPayoutTableActionLogic(payoutTableListItem.Server);
            logic.Call(payoutTableListItem.StructureTypeId, payoutTableListItem.Guid);
        }
    }
}
