/*
 * A single-selection report action that opens the Iovation settings window for the selected row,
 * guarded by its permission.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.ReportsBase;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Player.FraudControl.IovationSettings
{
    /// <summary>
    /// Opens the Iovation settings of the selected row for editing.
    /// </summary>
    internal class EditIovationSettingsAction : SingleSelectionAction
    {
        protected override string Permission => "Edit Iovation settings";

        public override string GetCaption() => "Edit Iovation settings";

        protected override void Execute(BLBase selectedObject, IController controller)
        {
            // The selected row must be BLIovationSettings; any other type makes the cast throw.
            var settings = (BLIovationSettings)selectedObject;
            // The service is built on the row's server and on the controller's current report
            // context.
            var viewModel = new IovationSettingsViewModel(settings, new IovationSettingsService(settings.Server, controller.CurrentReportContext));
            new IovationSettingsWindow(viewModel).Show();
        }

        protected override void Execute(BLBase selectedObject)
        {
            // Only the overload with a controller can open the window.
            throw new System.NotSupportedException();
        }
    }
}
