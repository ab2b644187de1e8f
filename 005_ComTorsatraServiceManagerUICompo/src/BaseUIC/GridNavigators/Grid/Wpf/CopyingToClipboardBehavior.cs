/*
 * Blocks the grid's copy-to-clipboard when the report view model has copy and export disabled, by
 * marking the copy event as handled.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public class CopyingToClipboardBehavior : Behavior<GridControl> 
    {
        protected override void OnAttached()
        {
            base.AssociatedObject.CopyingToClipboard += OnCopyingToClipboard;
        }

        protected override void OnDetaching()
        {
            base.AssociatedObject.CopyingToClipboard -= OnCopyingToClipboard;
        }


        static void OnCopyingToClipboard(object sender, CopyingToClipboardEventArgs e)
        {
            var viewModel = (BaseReportGridViewModel)e.Source.DataContext;
            // Handled is true exactly when copying is disabled. The source's DataContext must be a
            // BaseReportGridViewModel, or the cast throws.
            e.Handled = !viewModel.EnableCopyAndExportData;
        }
    }
}
