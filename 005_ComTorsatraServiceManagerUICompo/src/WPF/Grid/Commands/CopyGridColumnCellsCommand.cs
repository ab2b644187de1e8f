/*
 * Command that copies one column's display text, for each visible row handle, to the clipboard as
 * a multi-line string. The column is the one the grid menu was opened on, or the grid's current
 * column if there is none. CanExecute requires visible rows and a view model whose
 * EnableCopyAndExportData is set.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Xpf.Grid;
using System.Collections.Generic;
using System.Windows;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands
{
    public class CopyGridColumnCellsCommand
    {
        private readonly GridControl gridControl;
        public CopyGridColumnCellsCommand(GridControl gridControl)
        {
            this.gridControl = gridControl;
        }
        public void Execute()
        {
            // The menu's column takes precedence, so copying from a column's context menu targets
            // that column rather than the focused one.
            GridColumn column = (GridColumn)((TableView)gridControl.View).GridMenu.MenuInfo?.Column ?? (GridColumn)gridControl.CurrentColumn;
            int firstVisibleRowHandle = gridControl.GetRowHandleByVisibleIndex(0);
            // Group rows have negative handles, so a negative first handle is clamped to 0 and the
            // loop starts at the first data row handle.
            if (firstVisibleRowHandle < 0)
                firstVisibleRowHandle = 0;
            int lastRowHandle = gridControl.GetRowHandleByVisibleIndex(gridControl.VisibleRowCount - 1);
            List<string> values = new List<string>();
            // The loop walks row handles, not visible indices. For example, handles 0 through 4
            // produce five lines.
            for (int rowHandle = firstVisibleRowHandle; rowHandle <= lastRowHandle; rowHandle++)
            {
                values.Add(gridControl.GetCellDisplayText(rowHandle, column));
            }
            Clipboard.Clear();
            Clipboard.SetDataObject(values.GetMultiLineString());
        }
        public bool CanExecute()
        {
            ReportGridViewModel viewModel = (ReportGridViewModel)gridControl.DataContext;
            return gridControl.VisibleRowCount > 0
                && viewModel != null
                && viewModel.EnableCopyAndExportData;
        }
    }
}
