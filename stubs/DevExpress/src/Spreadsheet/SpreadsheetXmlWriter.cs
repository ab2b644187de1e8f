// Stand-in for DevExpress spreadsheet saving: writes a worksheet as Excel XML (SpreadsheetML 2003), which Excel opens.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace DevExpress.Spreadsheet
{
    /// <summary>
    /// Writes worksheets as Excel XML.
    /// </summary>
    internal static class SpreadsheetXmlWriter
    {
        private const string Ss = "urn:schemas-microsoft-com:office:spreadsheet";
        private const string X = "urn:schemas-microsoft-com:office:excel";

        /// <summary>
        /// Writes a worksheet with a header row and one row per entry of rows.
        /// </summary>
        public static void Write(string fileName, string sheetName, IReadOnlyList<IReadOnlyList<object>> rows)
        {
            var sheet = new Worksheet(sheetName);
            for (int r = 0; r < rows.Count; r++)
            {
                for (int c = 0; c < rows[r].Count; c++)
                {
                    sheet.Cells[r, c].SetValue(rows[r][c]);
                }
            }
            sheet.Rows[0].Font.Bold = true;
            sheet.Columns.AutoFit(0, sheet.Columns.LastUsedIndex);
            Write(fileName, sheet);
        }

        /// <summary>
        /// Writes one worksheet.
        /// </summary>
        public static void Write(string fileName, Worksheet sheet)
        {
            // Cells whose Value is null are left out of the file even when they carry formatting,
            // whereas a DevExpress workbook keeps such formatted empty cells when it saves.
            List<Cell> cells = sheet.AllCells
                .Where(cell => cell.Value != null)
                .OrderBy(cell => cell.RowIndex)
                .ThenBy(cell => cell.ColumnIndex)
                .ToList();
            var styles = new List<CellFormat>();
            var styleOfCell = new Dictionary<Cell, int>();
            foreach (Cell cell in cells)
            {
                CellFormat format = cell.Format.Over(sheet.Rows.FormatOf(cell.RowIndex)).Over(sheet.Columns.FormatOf(cell.ColumnIndex));
                // Only number format, bold and text wrapping reach the file, combined from the
                // cell, row and column formats through Over. Fill, borders, other font settings
                // and other alignment, which a DevExpress workbook saves, are dropped in this
                // stub.
                if (format.NumberFormat == null && format.Bold == null && format.WrapText == null)
                {
                    continue;
                }
                int index = styles.FindIndex(s => s.NumberFormat == format.NumberFormat && s.Bold == format.Bold && s.WrapText == format.WrapText);
                if (index < 0)
                {
                    styles.Add(format);
                    index = styles.Count - 1;
                }
                styleOfCell[cell] = index;
            }

            var settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteStartDocument();
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", Ss);
                writer.WriteAttributeString("xmlns", "ss", null, Ss);
                writer.WriteAttributeString("xmlns", "x", null, X);
                writer.WriteStartElement("Styles", Ss);
                for (int i = 0; i < styles.Count; i++)
                {
                    writer.WriteStartElement("Style", Ss);
                    writer.WriteAttributeString("ID", Ss, "s" + (i + 1));
                    if (styles[i].Bold == true)
                    {
                        writer.WriteStartElement("Font", Ss);
                        writer.WriteAttributeString("Bold", Ss, "1");
                        writer.WriteEndElement();
                    }
                    if (styles[i].WrapText == true)
                    {
                        writer.WriteStartElement("Alignment", Ss);
                        writer.WriteAttributeString("WrapText", Ss, "1");
                        writer.WriteEndElement();
                    }
                    if (styles[i].NumberFormat != null)
                    {
                        writer.WriteStartElement("NumberFormat", Ss);
                        writer.WriteAttributeString("Format", Ss, styles[i].NumberFormat);
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();

                writer.WriteStartElement("Worksheet", Ss);
                writer.WriteAttributeString("Name", Ss, string.IsNullOrEmpty(sheet.Name) ? "Sheet1" : sheet.Name);
                writer.WriteStartElement("Table", Ss);
                for (int column = 0; column <= sheet.Columns.LastUsedIndex; column++)
                {
                    double? width = sheet.Columns.WidthOf(column);
                    if (width == null)
                    {
                        continue;
                    }
                    writer.WriteStartElement("Column", Ss);
                    writer.WriteAttributeString("Index", Ss, (column + 1).ToString(CultureInfo.InvariantCulture));
                    writer.WriteAttributeString("Width", Ss, (width.Value * 6).ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }
                foreach (IGrouping<int, Cell> row in cells.GroupBy(cell => cell.RowIndex))
                {
                    writer.WriteStartElement("Row", Ss);
                    writer.WriteAttributeString("Index", Ss, (row.Key + 1).ToString(CultureInfo.InvariantCulture));
                    foreach (Cell cell in row)
                    {
                        writer.WriteStartElement("Cell", Ss);
                        writer.WriteAttributeString("Index", Ss, (cell.ColumnIndex + 1).ToString(CultureInfo.InvariantCulture));
                        if (styleOfCell.TryGetValue(cell, out int style))
                        {
                            writer.WriteAttributeString("StyleID", Ss, "s" + (style + 1));
                        }
                        writer.WriteStartElement("Data", Ss);
                        writer.WriteAttributeString("Type", Ss, TypeOf(cell.Value));
                        writer.WriteString(Text(cell.Value));
                        writer.WriteEndElement();
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                CellRange filter = sheet.AutoFilter.Range;
                if (filter != null)
                {
                    writer.WriteStartElement("AutoFilter", X);
                    writer.WriteAttributeString("Range", X, string.Format(CultureInfo.InvariantCulture, "R{0}C{1}:R{2}C{3}",
                        filter.TopRowIndex + 1, filter.LeftColumnIndex + 1, filter.BottomRowIndex + 1, filter.RightColumnIndex + 1));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// The text Excel XML stores for a value.
        /// </summary>
        internal static string Text(object value)
        {
            switch (value)
            {
                case null:
                    return string.Empty;
                case bool flag:
                    return flag ? "1" : "0";
                case DateTime date:
                    return date.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture);
                case IFormattable formattable when IsNumber(value):
                    return formattable.ToString(null, CultureInfo.InvariantCulture);
                default:
                    return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        private static string TypeOf(object value)
        {
            if (value is bool)
            {
                return "Boolean";
            }
            if (value is DateTime)
            {
                return "DateTime";
            }
            return IsNumber(value) ? "Number" : "String";
        }

        private static bool IsNumber(object value)
        {
            return value is byte || value is sbyte || value is short || value is ushort || value is int || value is uint
                || value is long || value is ulong || value is float || value is double || value is decimal;
        }
    }
}
