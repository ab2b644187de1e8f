/*
 * Code-behind for the windfall grid. A left-button press on a hyperlink editor cell deletes the
 * row under the mouse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Windfall.View
{
    public partial class WindfallPayoutStructureView : UserControl
    {
        public WindfallPayoutStructureView()
        {
            InitializeComponent();
        }

        private void OnHyperlinkEditPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Presses that do not hold the left button are ignored.
            if (e.LeftButton != MouseButtonState.Pressed)
                return;
            
            var tableView = (TableView) gridControl.View;
            var tableViewHitInfo = tableView.CalcHitInfo(Mouse.GetPosition(tableView));
            // The hit test must land on a cell inside a data row, and negative row handles are
            // skipped.
            if (!tableViewHitInfo.InRow || !tableViewHitInfo.InRowCell || tableViewHitInfo.RowHandle < 0)
                return;

            var itemViewModel = (WindfallPayoutStructureItemViewModel) gridControl.GetRow(tableViewHitInfo.RowHandle);
            var structureItemsViewModel = (WindfallPayoutStructureItemsViewModel) DataContext;
            // Deletion goes through the view model command, so removing the row raises
            // CollectionChanged and the probability check runs again.
            structureItemsViewModel.DeleteItemCommand.Execute(itemViewModel);
        }
    }
}
