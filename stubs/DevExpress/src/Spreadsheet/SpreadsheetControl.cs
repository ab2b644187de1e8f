// Stand-in for the DevExpress WinForms spreadsheet control (DevExpress.XtraSpreadsheet): only the members this program calls.
using System.Windows.Forms;
using DevExpress.Spreadsheet;

namespace DevExpress.XtraSpreadsheet
{
    /// <summary>
    /// Holds a one-sheet workbook and saves it.
    /// </summary>
    public class SpreadsheetControl : Control
    {
        /// <summary>
        /// The sheet being edited.
        /// </summary>
        public Worksheet ActiveWorksheet { get; } = new Worksheet("Sheet1");

        /// <summary>
        /// Saves the workbook to a file.
        /// </summary>
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            SpreadsheetXmlWriter.Write(fileName, ActiveWorksheet);
        }
    }
}
