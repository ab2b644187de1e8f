/*
 * Single-selection action that edits the selected poker payout table. It is enabled only when the
 * selected list item reports Editable, and executing it opens the payout structure window in edit
 * mode for that item's structure type and id on the item's server.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Base;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings;
using Com.Torsatra.ServiceManager.ReportsBase;
using Com.Torsatra.ServiceManager.ReportsBase.Permissions;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.PayoutTables
{
    internal class EditPayoutTableAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Edit payout table";
        }

        protected override string Permission => "Edit poker payout table";

        /// <summary>
        /// The cast is unchecked, so the selection must be a BLPayoutTablesListItem or this throws
        /// InvalidCastException.
        /// </summary>
        protected override bool CheckState(BLBase selectedObject)
        {
            return ((BLPayoutTablesListItem)selectedObject).Editable;
        }

        protected override void Execute(BLBase selectedObject)
        {
            var payoutTableListItem = (BLPayoutTablesListItem)selectedObject;
            var logic = new PokerPayoutTableActionLogic(payoutTableListItem.Server);
            logic.Edit(payoutTableListItem.StructureTypeId, payoutTableListItem.Guid);
        }
    }
}
