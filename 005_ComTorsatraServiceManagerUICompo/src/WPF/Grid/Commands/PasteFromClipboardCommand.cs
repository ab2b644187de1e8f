/*
 * Paste command that replaces every grid row with the clipboard content. After Execute's
 * confirmation it clears the bound list, switches the view to append mode, focuses the first
 * column and triggers the view's paste. A paste failure caused by a COM error is logged rather
 * than thrown. The finally block restores the paste mode and, if any rows arrived, moves focus and
 * selection to row 0.
 */
using Com.Torsatra.ServiceManager.Helpers;
using DevExpress.Export;
using DevExpress.Xpf.Grid;
using System.Linq;
using System.Runtime.InteropServices;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands
{
    public class PasteFromClipboardCommand : BasePasteFromClipboardCommand
    {
        public PasteFromClipboardCommand(GridControl gridControl, DialogService dialogService) : base(gridControl, dialogService)
        {
        }
        protected override void ExecuteCore()
        {
            Rows.Clear();
            GridControl.Focus();
            // Append mode turns each pasted line into a new row in the now empty list. The
            // previous mode is saved so the finally block can restore it even when the paste
            // throws.
            PasteMode oldPasteMode = TableView.PasteMode;
            TableView.PasteMode = PasteMode.Append;
            try
            {
                // Starting at the first column lines the first clipboard value up with the first
                // column.
                FocusFirstColumn();
                TableView.OnPaste();
            }
            catch (PasteOperationException ex) when (ex.InnerException is COMException)
            {
                MessageHelper.LogGUIError(ex);
            }
            finally
            {
                if (Rows.Count > 0)
                {
                    // The first column may not allow focus, so the first focusable one is chosen.
                    // If no column allows focus, CurrentColumn stays on the first column.
                    FocusFirstFocusableColumn();
                    TableView.FocusedRowHandle = 0;
                    // The selection is reset so that only the first pasted row is selected.
                    if (GridControl.SelectedItems != null)
                    {
                        GridControl.SelectedItems.Clear();
                        GridControl.SelectItem(0);
                    }
                }
                TableView.PasteMode = oldPasteMode;
            }
        }
        void FocusFirstColumn()
        {
            GridControl.CurrentColumn = GridControl.Columns.First();
        }
        void FocusFirstFocusableColumn()
        {
            foreach (GridColumn column in GridControl.Columns)
            {
                if (column.AllowFocus)
                {
                    GridControl.CurrentColumn = column;
                    return;
                }
            }
        }
    }
}
