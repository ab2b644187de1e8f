using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.Helpers
{
    /// <summary>
    /// File dialogs for exporting report data.
    /// </summary>
    public static class ExportUtils
    {
        private const string XLS_FILTER = "Excel files (*.xls)|*.xls";

        /// <summary>
        /// Asks where to save an XLS file; null when the dialog is cancelled.
        /// </summary>
        public static string ShowExportToXlsDialog()
        {
            using (var dialog = new SaveFileDialog { Filter = XLS_FILTER, DefaultExt = "xls", AddExtension = true })
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : null;
            }
        }
    }
}
