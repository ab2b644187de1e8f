// Stand-in for the DevExpress spreadsheet document model (DevExpress.Spreadsheet): only the members this program calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.Spreadsheet
{
    /// <summary>
    /// The file formats a spreadsheet can be saved in.
    /// </summary>
    public enum DocumentFormat
    {
        /// <summary>An Excel workbook; the stand-in writes it as Excel XML (SpreadsheetML).</summary>
        Xls
    }

    /// <summary>
    /// The formatting of a cell, row or column; unset parts come from the row, then the column.
    /// </summary>
    public abstract class Formatting
    {
        internal Formatting(CellFormat format)
        {
            Format = format;
            Font = new SpreadsheetFont(format);
            Style = new SpreadsheetStyle(format);
        }

        /// <summary>
        /// The number format, in Excel syntax.
        /// </summary>
        public string NumberFormat
        {
            get => Format.NumberFormat;
            set => Format.NumberFormat = value;
        }

        /// <summary>
        /// The font.
        /// </summary>
        public SpreadsheetFont Font { get; }

        /// <summary>
        /// The style.
        /// </summary>
        public SpreadsheetStyle Style { get; }

        internal CellFormat Format { get; }
    }

    /// <summary>
    /// The font part of a format.
    /// </summary>
    public class SpreadsheetFont
    {
        private readonly CellFormat format;

        internal SpreadsheetFont(CellFormat format)
        {
            this.format = format;
        }

        /// <summary>
        /// Whether the text is bold.
        /// </summary>
        public bool Bold
        {
            get => this.format.Bold == true;
            set => this.format.Bold = value;
        }
    }

    /// <summary>
    /// The style part of a format.
    /// </summary>
    public class SpreadsheetStyle
    {
        internal SpreadsheetStyle(CellFormat format)
        {
            Alignment = new SpreadsheetAlignment(format);
        }

        /// <summary>
        /// The alignment.
        /// </summary>
        public SpreadsheetAlignment Alignment { get; }
    }

    /// <summary>
    /// The alignment part of a format.
    /// </summary>
    public class SpreadsheetAlignment
    {
        private readonly CellFormat format;

        internal SpreadsheetAlignment(CellFormat format)
        {
            this.format = format;
        }

        /// <summary>
        /// Whether long text wraps.
        /// </summary>
        public bool WrapText
        {
            get => this.format.WrapText == true;
            set => this.format.WrapText = value;
        }
    }

    /// <summary>
    /// A rectangle of cells.
    /// </summary>
    public class CellRange : Formatting
    {
        internal CellRange(Worksheet worksheet, int topRow, int leftColumn, int bottomRow, int rightColumn, CellFormat format)
            : base(format)
        {
            Worksheet = worksheet;
            TopRowIndex = topRow;
            LeftColumnIndex = leftColumn;
            BottomRowIndex = bottomRow;
            RightColumnIndex = rightColumn;
        }

        /// <summary>
        /// The first row.
        /// </summary>
        public int TopRowIndex { get; }

        /// <summary>
        /// The first column.
        /// </summary>
        public int LeftColumnIndex { get; }

        /// <summary>
        /// The last row.
        /// </summary>
        public int BottomRowIndex { get; }

        /// <summary>
        /// The last column.
        /// </summary>
        public int RightColumnIndex { get; }

        internal Worksheet Worksheet { get; }

        /// <summary>
        /// Puts the value into every used cell of the range (into the cell itself for a single cell).
        /// </summary>
        public void SetValue(object value)
        {
            if (TopRowIndex == BottomRowIndex && LeftColumnIndex == RightColumnIndex)
            {
                Worksheet.Cells[TopRowIndex, LeftColumnIndex].Value = value;
                return;
            }
            foreach (Cell cell in Worksheet.UsedCells.Where(Contains).ToList())
            {
                cell.Value = value;
            }
        }

        internal bool Contains(Cell cell)
        {
            return cell.RowIndex >= TopRowIndex && cell.RowIndex <= BottomRowIndex
                && cell.ColumnIndex >= LeftColumnIndex && cell.ColumnIndex <= RightColumnIndex;
        }
    }

    /// <summary>
    /// One cell.
    /// </summary>
    public class Cell : CellRange
    {
        internal Cell(Worksheet worksheet, int row, int column)
            : base(worksheet, row, column, row, column, new CellFormat())
        {
        }

        /// <summary>
        /// The cell's row.
        /// </summary>
        public int RowIndex => TopRowIndex;

        /// <summary>
        /// The cell's column.
        /// </summary>
        public int ColumnIndex => LeftColumnIndex;

        /// <summary>
        /// The cell's value.
        /// </summary>
        public object Value { get; internal set; }
    }

    /// <summary>
    /// A whole row.
    /// </summary>
    public class Row : CellRange
    {
        internal Row(Worksheet worksheet, int index, CellFormat format)
            : base(worksheet, index, 0, index, int.MaxValue, format)
        {
        }
    }

    /// <summary>
    /// A whole column.
    /// </summary>
    public class Column : CellRange
    {
        internal Column(Worksheet worksheet, int index, CellFormat format)
            : base(worksheet, 0, index, int.MaxValue, index, format)
        {
        }

        /// <summary>
        /// The column's width in characters, or null for the default width.
        /// </summary>
        internal double? WidthInCharacters { get; set; }
    }

    /// <summary>
    /// The cells of a worksheet by row and column.
    /// </summary>
    public class CellCollection
    {
        private readonly Worksheet worksheet;

        internal CellCollection(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The cell at the given row and column (zero-based).
        /// </summary>
        public Cell this[int rowIndex, int columnIndex] => this.worksheet.GetCell(rowIndex, columnIndex);
    }

    /// <summary>
    /// The rows of a worksheet.
    /// </summary>
    public class RowCollection
    {
        private readonly Worksheet worksheet;
        private readonly Dictionary<int, Row> rows = new Dictionary<int, Row>();

        internal RowCollection(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The row at the given index (zero-based).
        /// </summary>
        public Row this[int index]
        {
            get
            {
                if (!this.rows.TryGetValue(index, out Row row))
                {
                    row = new Row(this.worksheet, index, new CellFormat());
                    this.rows.Add(index, row);
                }
                return row;
            }
        }

        internal CellFormat FormatOf(int index)
        {
            return this.rows.TryGetValue(index, out Row row) ? row.Format : null;
        }
    }

    /// <summary>
    /// The columns of a worksheet.
    /// </summary>
    public class ColumnCollection
    {
        private readonly Worksheet worksheet;
        private readonly Dictionary<int, Column> columns = new Dictionary<int, Column>();

        internal ColumnCollection(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The column at the given index (zero-based).
        /// </summary>
        public Column this[int index]
        {
            get
            {
                if (!this.columns.TryGetValue(index, out Column column))
                {
                    column = new Column(this.worksheet, index, new CellFormat());
                    this.columns.Add(index, column);
                }
                return column;
            }
        }

        /// <summary>
        /// The index of the last column with a value, or -1.
        /// </summary>
        public int LastUsedIndex => this.worksheet.UsedCells.Select(cell => cell.ColumnIndex).DefaultIfEmpty(-1).Max();

        /// <summary>
        /// Sizes the columns from first to last to their longest text.
        /// </summary>
        public void AutoFit(int first, int last)
        {
            for (int index = first; index <= last; index++)
            {
                int longest = this.worksheet.UsedCells
                    .Where(cell => cell.ColumnIndex == index)
                    .Select(cell => SpreadsheetXmlWriter.Text(cell.Value).Split('\n').Max(line => line.Length))
                    .DefaultIfEmpty(0)
                    .Max();
                this[index].WidthInCharacters = Math.Max(longest, 8) + 1;
            }
        }

        internal CellFormat FormatOf(int index)
        {
            return this.columns.TryGetValue(index, out Column column) ? column.Format : null;
        }

        internal double? WidthOf(int index)
        {
            return this.columns.TryGetValue(index, out Column column) ? column.WidthInCharacters : null;
        }
    }

    /// <summary>
    /// The auto filter of a worksheet.
    /// </summary>
    public class SheetAutoFilter
    {
        /// <summary>
        /// The filtered range, or null.
        /// </summary>
        public CellRange Range { get; private set; }

        /// <summary>
        /// Puts the filter buttons on the first row of the range.
        /// </summary>
        public void Apply(CellRange range)
        {
            Range = range;
        }
    }

    /// <summary>
    /// Makes ranges of a worksheet.
    /// </summary>
    public class RangeProvider
    {
        private readonly Worksheet worksheet;

        internal RangeProvider(Worksheet worksheet)
        {
            this.worksheet = worksheet;
        }

        /// <summary>
        /// The range from the left column and top row to the right column and bottom row.
        /// </summary>
        public CellRange FromLTRB(int leftColumn, int topRow, int rightColumn, int bottomRow)
        {
            return new CellRange(this.worksheet, topRow, leftColumn, bottomRow, rightColumn, new CellFormat());
        }
    }

    /// <summary>
    /// One sheet of cells.
    /// </summary>
    public class Worksheet
    {
        private readonly Dictionary<(int, int), Cell> cells = new Dictionary<(int, int), Cell>();

        internal Worksheet(string name)
        {
            Name = name;
            Cells = new CellCollection(this);
            Rows = new RowCollection(this);
            Columns = new ColumnCollection(this);
            Range = new RangeProvider(this);
        }

        /// <summary>
        /// The sheet's name.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// The cells by row and column.
        /// </summary>
        public CellCollection Cells { get; }

        /// <summary>
        /// The rows.
        /// </summary>
        public RowCollection Rows { get; }

        /// <summary>
        /// The columns.
        /// </summary>
        public ColumnCollection Columns { get; }

        /// <summary>
        /// Makes ranges of this sheet.
        /// </summary>
        public RangeProvider Range { get; }

        /// <summary>
        /// The auto filter.
        /// </summary>
        public SheetAutoFilter AutoFilter { get; } = new SheetAutoFilter();

        /// <summary>
        /// The range from the first cell to the last used row and column.
        /// </summary>
        public CellRange GetPrintableRange()
        {
            int lastRow = UsedCells.Select(cell => cell.RowIndex).DefaultIfEmpty(0).Max();
            int lastColumn = UsedCells.Select(cell => cell.ColumnIndex).DefaultIfEmpty(0).Max();
            return new CellRange(this, 0, 0, lastRow, lastColumn, new CellFormat());
        }

        internal IEnumerable<Cell> UsedCells => this.cells.Values.Where(cell => cell.Value != null);

        internal IEnumerable<Cell> AllCells => this.cells.Values;

        internal Cell GetCell(int row, int column)
        {
            if (!this.cells.TryGetValue((row, column), out Cell cell))
            {
                cell = new Cell(this, row, column);
                this.cells.Add((row, column), cell);
            }
            return cell;
        }
    }

    /// <summary>
    /// A format whose unset parts fall back to another.
    /// </summary>
    internal class CellFormat
    {
        public string NumberFormat { get; set; }

        public bool? Bold { get; set; }

        public bool? WrapText { get; set; }

        public CellFormat Over(CellFormat fallback)
        {
            if (fallback == null)
            {
                return this;
            }
            return new CellFormat
            {
                NumberFormat = NumberFormat ?? fallback.NumberFormat,
                Bold = Bold ?? fallback.Bold,
                WrapText = WrapText ?? fallback.WrapText
            };
        }
    }
}
