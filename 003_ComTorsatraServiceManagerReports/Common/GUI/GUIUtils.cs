using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;

namespace Com.Torsatra.ServiceManager.Reports.Common.GUI
{
    /// <summary>
    /// Messages the editors show about a server's answer.
    /// </summary>
    public static class GUIUtils
    {
        /// <summary>
        /// Shows the rules the server refused a call by, one per line; nothing for none.
        /// </summary>
        public static void ShowLogicErrorMessages(IEnumerable<BLLogicError> logicErrors)
        {
            var codes = logicErrors.Select(error => error.ToString()).ToList();
            if (codes.Count > 0)
            {
                MessageHelper.ShowErrorMessage(string.Join("\n", codes));
            }
        }

        /// <summary>
        /// Asks for a file name and writes the CSV text to it; nothing is written when the user cancels.
        /// </summary>
        public static void ShowSaveCSVFileDialog(string data)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog { Filter = "CSV files (*.csv)|*.csv", DefaultExt = "csv" })
            {
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.IO.File.WriteAllText(dialog.FileName, data);
                }
            }
        }
    }
}
