// Stand-in for DevExpress WPF grid helper types (DevExpress.Xpf.Grid): only the members this program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using DevExpress.Xpf.Bars;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// How rows or cells can be selected.
    /// </summary>
    public enum MultiSelectMode
    {
        /// <summary>One row at a time.</summary>
        None,
        /// <summary>Several rows.</summary>
        Row,
        /// <summary>Several cells.</summary>
        Cell
    }

    /// <summary>
    /// What the keyboard moves between.
    /// </summary>
    public enum GridViewNavigationStyle
    {
        /// <summary>Between rows.</summary>
        Row,
        /// <summary>Between cells.</summary>
        Cell,
        /// <summary>No keyboard navigation.</summary>
        None
    }

    /// <summary>
    /// What the grid does with a row that failed validation.
    /// </summary>
    public enum ExceptionMode
    {
        /// <summary>Shows the error to the user.</summary>
        DisplayError,
        /// <summary>Throws the error.</summary>
        ThrowException,
        /// <summary>Keeps the row in edit without showing anything.</summary>
        NoAction,
        /// <summary>Drops the changes of the row.</summary>
        Ignore
    }

    /// <summary>
    /// The grid strings a localizer can replace.
    /// </summary>
    public enum GridControlStringId
    {
        /// <summary>Total summary: sum.</summary>
        DefaultSummaryFormatString_Sum,
        /// <summary>Total summary: minimum.</summary>
        DefaultSummaryFormatString_Min,
        /// <summary>Total summary: maximum.</summary>
        DefaultSummaryFormatString_Max,
        /// <summary>Total summary: average.</summary>
        DefaultSummaryFormatString_Avg,
        /// <summary>Total summary: count.</summary>
        DefaultSummaryFormatString_Count,
        /// <summary>Group summary: sum.</summary>
        DefaultGroupSummaryFormatString_Sum,
        /// <summary>Group summary: minimum.</summary>
        DefaultGroupSummaryFormatString_Min,
        /// <summary>Group summary: maximum.</summary>
        DefaultGroupSummaryFormatString_Max,
        /// <summary>Group summary: average.</summary>
        DefaultGroupSummaryFormatString_Avg,
        /// <summary>Group summary: count.</summary>
        DefaultGroupSummaryFormatString_Count
    }

    /// <summary>
    /// The table of grid strings; derived localizers replace some in PopulateStringTable.
    /// </summary>
    public class GridControlLocalizer
    {
        private readonly Dictionary<GridControlStringId, string> strings = new Dictionary<GridControlStringId, string>();

        /// <summary>
        /// Creates the localizer and fills its table.
        /// </summary>
        public GridControlLocalizer()
        {
            PopulateStringTable();
        }

        /// <summary>
        /// Returns the string for the given id.
        /// </summary>
        public string GetLocalizedString(GridControlStringId id)
        {
            return this.strings.TryGetValue(id, out string value) ? value : string.Empty;
        }

        /// <summary>
        /// Fills the table with the default strings.
        /// </summary>
        protected virtual void PopulateStringTable()
        {
            AddString(GridControlStringId.DefaultSummaryFormatString_Sum, "SUM={0}");
            AddString(GridControlStringId.DefaultSummaryFormatString_Min, "MIN={0}");
            AddString(GridControlStringId.DefaultSummaryFormatString_Max, "MAX={0}");
            AddString(GridControlStringId.DefaultSummaryFormatString_Avg, "AVG={0}");
            AddString(GridControlStringId.DefaultSummaryFormatString_Count, "COUNT={0}");
            AddString(GridControlStringId.DefaultGroupSummaryFormatString_Sum, "SUM={0}");
            AddString(GridControlStringId.DefaultGroupSummaryFormatString_Min, "MIN={0}");
            AddString(GridControlStringId.DefaultGroupSummaryFormatString_Max, "MAX={0}");
            AddString(GridControlStringId.DefaultGroupSummaryFormatString_Avg, "AVG={0}");
            AddString(GridControlStringId.DefaultGroupSummaryFormatString_Count, "COUNT={0}");
        }

        /// <summary>
        /// Sets the string for the given id.
        /// </summary>
        protected void AddString(GridControlStringId id, string value)
        {
            this.strings[id] = value;
        }
    }

    /// <summary>
    /// A column width.
    /// </summary>
    public struct GridColumnWidth
    {
        /// <summary>
        /// Creates a width in pixels.
        /// </summary>
        public GridColumnWidth(double value)
        {
            Value = value;
        }

        /// <summary>
        /// The width in pixels.
        /// </summary>
        public double Value { get; }

        /// <summary>
        /// A width of the given pixels.
        /// </summary>
        public static implicit operator GridColumnWidth(double value)
        {
            return new GridColumnWidth(value);
        }
    }

    /// <summary>
    /// The columns of a grid, also reachable by field name.
    /// </summary>
    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        /// <summary>
        /// The column with the given field name, or null.
        /// </summary>
        public GridColumn this[string fieldName]
        {
            get { return this.FirstOrDefault(column => column.FieldName == fieldName); }
        }
    }

    /// <summary>
    /// What a cell template gets as its data: the row, the column and the view.
    /// </summary>
    public class GridCellData
    {
        /// <summary>
        /// Creates the data of one cell.
        /// </summary>
        public GridCellData(object row, GridColumn column, DataViewBase view)
        {
            Row = row;
            Column = column;
            View = view;
        }

        /// <summary>
        /// The row object.
        /// </summary>
        public object Row { get; }

        /// <summary>
        /// The cell's column.
        /// </summary>
        public GridColumn Column { get; }

        /// <summary>
        /// The view showing the cell.
        /// </summary>
        public DataViewBase View { get; }

        /// <summary>
        /// The cell's value.
        /// </summary>
        public object Value => Column == null ? null : FieldAccessor.GetValue(Row, Column.FieldName);
    }

    /// <summary>
    /// The data of one shown row.
    /// </summary>
    public class RowData
    {
        /// <summary>
        /// Creates the data of a row.
        /// </summary>
        public RowData(object row, int rowHandle)
        {
            Row = row;
            RowHandle = rowHandle;
        }

        /// <summary>
        /// The row object.
        /// </summary>
        public object Row { get; }

        /// <summary>
        /// The row's handle.
        /// </summary>
        public int RowHandle { get; }
    }

    /// <summary>
    /// A selected cell.
    /// </summary>
    public class GridCell
    {
        /// <summary>
        /// Creates a cell of a row and a column.
        /// </summary>
        public GridCell(int rowHandle, object row, GridColumn column)
        {
            RowHandle = rowHandle;
            Row = row;
            Column = column;
        }

        /// <summary>
        /// The row's handle.
        /// </summary>
        public int RowHandle { get; }

        /// <summary>
        /// The row object.
        /// </summary>
        public object Row { get; }

        /// <summary>
        /// The cell's column.
        /// </summary>
        public GridColumn Column { get; }
    }

    /// <summary>
    /// What lies under a point of a table view.
    /// </summary>
    public class TableViewHitInfo
    {
        /// <summary>
        /// Creates the hit information.
        /// </summary>
        public TableViewHitInfo(int rowHandle, GridColumn column, bool inRow, bool inRowCell)
        {
            RowHandle = rowHandle;
            Column = column;
            InRow = inRow;
            InRowCell = inRowCell;
        }

        /// <summary>
        /// The handle of the row under the point, or GridControl.InvalidRowHandle.
        /// </summary>
        public int RowHandle { get; }

        /// <summary>
        /// The column under the point, or null.
        /// </summary>
        public GridColumn Column { get; }

        /// <summary>
        /// True when the point is over a row.
        /// </summary>
        public bool InRow { get; }

        /// <summary>
        /// True when the point is over a cell of a row.
        /// </summary>
        public bool InRowCell { get; }
    }

    /// <summary>
    /// The grid's context menu: where it was opened.
    /// </summary>
    public class GridPopupMenu
    {
        /// <summary>
        /// Where the menu was opened, or null while it is closed.
        /// </summary>
        public GridMenuInfo MenuInfo { get; set; }
    }

    /// <summary>
    /// Where a grid menu was opened.
    /// </summary>
    public class GridMenuInfo
    {
        /// <summary>
        /// Creates the information for a menu opened on a column.
        /// </summary>
        public GridMenuInfo(GridColumn column)
        {
            Column = column;
        }

        /// <summary>
        /// The column the menu was opened on.
        /// </summary>
        public GridColumn Column { get; }
    }

    /// <summary>
    /// Bar actions that customize a grid menu.
    /// </summary>
    public class BarManagerActionCollection : Collection<IBarManagerControllerAction>
    {
    }

    /// <summary>
    /// Thrown when a paste into the grid failed; the cause is the inner exception.
    /// </summary>
    public class PasteOperationException : Exception
    {
        /// <summary>
        /// Creates the exception for a cause.
        /// </summary>
        public PasteOperationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Reads the clipboard.
    /// </summary>
    public static class ClipboardUtils
    {
        /// <summary>
        /// Returns the clipboard text in the given format, or an empty string; a clipboard that
        /// cannot be opened throws PasteOperationException.
        /// </summary>
        public static string GetText(TextDataFormat format)
        {
            try
            {
                return Clipboard.ContainsText(format) ? Clipboard.GetText(format) : string.Empty;
            }
            catch (COMException ex)
            {
                throw new PasteOperationException("The clipboard could not be read.", ex);
            }
        }
    }

    /// <summary>
    /// Reads and writes a row's field by a dotted property path such as "Range.Min".
    /// </summary>
    internal static class FieldAccessor
    {
        public static object GetValue(object row, string fieldName)
        {
            if (row == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }
            object current = row;
            foreach (string part in fieldName.Split('.'))
            {
                if (current == null)
                {
                    return null;
                }
                var property = System.ComponentModel.TypeDescriptor.GetProperties(current)[part];
                if (property == null)
                {
                    return null;
                }
                current = property.GetValue(current);
            }
            return current;
        }

        public static Type GetFieldType(object row, string fieldName)
        {
            System.ComponentModel.PropertyDescriptor property = Find(row, fieldName, out _);
            return property?.PropertyType;
        }

        public static bool IsReadOnly(object row, string fieldName)
        {
            System.ComponentModel.PropertyDescriptor property = Find(row, fieldName, out _);
            return property == null || property.IsReadOnly;
        }

        public static void SetValue(object row, string fieldName, object value)
        {
            System.ComponentModel.PropertyDescriptor property = Find(row, fieldName, out object owner);
            if (property == null || property.IsReadOnly)
            {
                return;
            }
            property.SetValue(owner, value);
        }

        /// <summary>
        /// Converts a value (usually pasted text) to the given type; throws when it cannot.
        /// </summary>
        public static object ConvertTo(object value, Type type)
        {
            if (type == null || value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (value is string text && string.IsNullOrWhiteSpace(text) && (!target.IsValueType || target != type))
            {
                return null;
            }
            var converter = System.ComponentModel.TypeDescriptor.GetConverter(target);
            if (converter.CanConvertFrom(value.GetType()))
            {
                return converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
            }
            return System.Convert.ChangeType(value, target, System.Globalization.CultureInfo.CurrentCulture);
        }

        private static System.ComponentModel.PropertyDescriptor Find(object row, string fieldName, out object owner)
        {
            owner = row;
            if (row == null || string.IsNullOrEmpty(fieldName))
            {
                return null;
            }
            string[] parts = fieldName.Split('.');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                var step = System.ComponentModel.TypeDescriptor.GetProperties(owner)[parts[i]];
                owner = step?.GetValue(owner);
                if (owner == null)
                {
                    return null;
                }
            }
            return System.ComponentModel.TypeDescriptor.GetProperties(owner)[parts[parts.Length - 1]];
        }
    }
}
