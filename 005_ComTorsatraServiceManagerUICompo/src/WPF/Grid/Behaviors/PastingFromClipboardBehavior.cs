/*
 * Behavior that runs just before the grid applies clipboard text in update mode. It checks that
 * the clipboard holds a rectangular block of tab-separated values as wide as the grid's column
 * count. If so, it moves focus to the first selected row and the first column so the block lines
 * up with column one. If any check fails, focus is left as it was. The handler never touches the
 * event arguments.
 */
using DevExpress.Export;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Behaviors
{
    public class PastingFromClipboardBehavior : Behavior<GridControl>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PastingFromClipboard += OnGridPastingFromClipboard;
        }
        protected override void OnDetaching()
        {
            AssociatedObject.PastingFromClipboard -= OnGridPastingFromClipboard;
        }
        /// <summary>
        /// Returns the number of tab-separated values per line when all non-blank lines have the
        /// same count, otherwise null. Lines are split on CRLF only and blank lines are skipped.
        /// For example, "a\tb\r\nc\td\r\n" gives 2 and "a\tb\r\nc" gives null. Null or whitespace
        /// text also gives null.
        /// </summary>
        static int? GetCellValuesCountInRow(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            var rows = text.Split(new[] { "\r\n" }, System.StringSplitOptions.None);
            int? valuesCount = null;
            foreach (var row in rows)
            {
                if (string.IsNullOrWhiteSpace(row))
                    continue;
                string[] values = row.Split('\t');
                if (valuesCount == null)
                    valuesCount = values.Length;
                else if (valuesCount != values.Length)
                    return null;
            }
            return valuesCount;
        }
        private static void OnGridPastingFromClipboard(object sender, PastingFromClipboardEventArgs e)
        {
            var grid = (GridControl)sender;
            var tableView = (TableView)grid.View;
            // Realignment applies only to update-mode pastes made outside cell editing. Appends
            // and pastes into an active editor keep their current focus.
            if (tableView.PasteMode != PasteMode.Update)
                return;
            if (tableView.ActiveEditor != null)
                return;
            int[] rowHandles = grid.GetSelectedRowHandles();
            if (!rowHandles.Any())
                return;
            int? textCellsCount = GetCellValuesCountInRow(ClipboardUtils.GetText(System.Windows.TextDataFormat.Text));
            if (textCellsCount == null)
                return;
            // A block narrower or wider than the grid, such as 3 values for 4 columns, is not
            // realigned.
            if (textCellsCount != grid.Columns.Count)
                return;
            // The first handle in the array returned by GetSelectedRowHandles becomes the focused
            // row.
            tableView.FocusedRowHandle = rowHandles.First();
            grid.CurrentColumn = grid.Columns.First();
        }
    }
}
