/*
 * Command that exports the grid's view to an XLS file the user picks. The active editor is closed
 * first so its pending value is included. If the chosen file exists and FileHelper reports an open
 * error, a warning is shown and the dialog reopens. This repeats until the path is new, the error
 * message is empty, or the name is empty. Any exception is passed to
 * MessageHelper.ProcessGUIError.
 */
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.UIComponents.UserGUI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.Commands
{
    public class ExportToXlsCommand
    {
        private readonly DevExpress.Xpf.Grid.GridControl gridControl;

        public ExportToXlsCommand(DevExpress.Xpf.Grid.GridControl gridControl)
        {
            this.gridControl = gridControl;
        }

        public void Execute()
        {
            try
            {
                gridControl.View.CloseEditor();
                string fileName = ExportUtils.ShowExportToXlsDialog();
                string errorMessage;
                // The error check runs only for files that already exist. A non-existing path
                // skips it and ends the loop.
                while (File.Exists(fileName) && 
                    !string.IsNullOrEmpty(errorMessage = BaseUIC.CustomExport.FileHelper.GetFileOpenErrorMessage(fileName)))
                {
                    MessageDialog.Show(errorMessage, "Can't export",
                        MessageBoxIcon.Warning, false, new[] { "Ok" });
                    fileName = ExportUtils.ShowExportToXlsDialog();
                }
                // An empty or null file name skips the export.
                if (!string.IsNullOrEmpty(fileName))
                    gridControl.View.ExportToXls(fileName);
            }
            catch (Exception ex)
            {
                MessageHelper.ProcessGUIError(ex);
            }
        }

        public bool CanExecute()
        {
            if (gridControl.ItemsSource == null)
                return false;
            // The command is enabled only when the items source has at least one item.
            return ((IEnumerable<object>)gridControl.ItemsSource).Any();
        }
    }
}
