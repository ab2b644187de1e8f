/*
 * Offers a single-row action that opens the payment system editor for the selected row, guarded by
 * a permission with the same text as its caption.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings
{
    /// <summary>
    /// Opens the editor of the selected payment system.
    /// </summary>
    class EditPaymentSystemSettingsAction : SingleSelectionAction
    {
        public override string GetCaption()
        {
            return "Edit payment system";
        }

        protected override string Permission => "Edit payment system";

        protected override void Execute(BLBase selectedObject)
        {
            // The selection must be a BLPaymentSystemSettingsRow, or the cast throws. The service
            // is created for the row's own server.
            var row = (BLPaymentSystemSettingsRow)selectedObject;
            new PaymentSystemSettingsService(row.Server).Edit(row.Guid);
        }
    }
}
