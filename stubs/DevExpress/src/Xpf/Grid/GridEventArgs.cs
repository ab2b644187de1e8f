// Stand-in for DevExpress WPF grid event arguments (DevExpress.Xpf.Grid): only the members this program calls.
using System;
using System.ComponentModel;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Lets a handler replace the text a cell shows.
    /// </summary>
    public class CustomColumnDisplayTextEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for one cell.
        /// </summary>
        public CustomColumnDisplayTextEventArgs(object source, GridColumn column, int rowHandle, object value, string displayText)
        {
            Source = source;
            Column = column;
            RowHandle = rowHandle;
            Value = value;
            DisplayText = displayText;
        }

        /// <summary>
        /// The grid.
        /// </summary>
        public object Source { get; }

        /// <summary>
        /// The cell's column.
        /// </summary>
        public GridColumn Column { get; }

        /// <summary>
        /// The row's handle.
        /// </summary>
        public int RowHandle { get; }

        /// <summary>
        /// The cell's value.
        /// </summary>
        public object Value { get; }

        /// <summary>
        /// The text to show.
        /// </summary>
        public string DisplayText { get; set; }
    }

    /// <summary>
    /// Raised after a cell value changed.
    /// </summary>
    public class CellValueChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for a changed cell.
        /// </summary>
        public CellValueChangedEventArgs(int rowHandle, object row, GridColumn column, object oldValue, object value)
        {
            RowHandle = rowHandle;
            Row = row;
            Column = column;
            OldValue = oldValue;
            Value = value;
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

        /// <summary>
        /// The value before the change.
        /// </summary>
        public object OldValue { get; }

        /// <summary>
        /// The new value.
        /// </summary>
        public object Value { get; }
    }

    /// <summary>
    /// Raised for each pasted cell before its value is written; handlers may change or cancel it.
    /// </summary>
    public class ClipboardRowCellValuePastingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the arguments for one pasted cell.
        /// </summary>
        public ClipboardRowCellValuePastingEventArgs(int rowHandle, GridColumn column, object originalValue, object value, bool cancel)
            : base(cancel)
        {
            RowHandle = rowHandle;
            Column = column;
            OriginalValue = originalValue;
            Value = value;
        }

        /// <summary>
        /// The row's handle.
        /// </summary>
        public int RowHandle { get; }

        /// <summary>
        /// The cell's column.
        /// </summary>
        public GridColumn Column { get; }

        /// <summary>
        /// The pasted text.
        /// </summary>
        public object OriginalValue { get; }

        /// <summary>
        /// The value to write.
        /// </summary>
        public object Value { get; set; }
    }

    /// <summary>
    /// Raised for each pasted row before its cells are written; an invalid row starts cancelled.
    /// </summary>
    public class ClipboardRowPastingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Creates the arguments for one pasted row.
        /// </summary>
        public ClipboardRowPastingEventArgs(int rowHandle, bool isValid, string errorText)
            : base(!isValid)
        {
            RowHandle = rowHandle;
            IsValid = isValid;
            ErrorText = errorText;
        }

        /// <summary>
        /// The row's handle.
        /// </summary>
        public int RowHandle { get; }

        /// <summary>
        /// True when every pasted value converts to its column's type.
        /// </summary>
        public bool IsValid { get; }

        /// <summary>
        /// One line per cell that does not convert: "field: reason".
        /// </summary>
        public string ErrorText { get; }
    }

    /// <summary>
    /// Raised before the grid copies to the clipboard; Handled cancels the copy.
    /// </summary>
    public class CopyingToClipboardEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for a copy from the given grid.
        /// </summary>
        public CopyingToClipboardEventArgs(DataControlBase source)
        {
            Source = source;
        }

        /// <summary>
        /// The grid.
        /// </summary>
        public DataControlBase Source { get; }

        /// <summary>
        /// Set to true to cancel the copy.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Raised before the grid pastes from the clipboard; Handled cancels the paste.
    /// </summary>
    public class PastingFromClipboardEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for a paste into the given grid.
        /// </summary>
        public PastingFromClipboardEventArgs(DataControlBase source)
        {
            Source = source;
        }

        /// <summary>
        /// The grid.
        /// </summary>
        public DataControlBase Source { get; }

        /// <summary>
        /// Set to true to cancel the paste.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Raised when an edited row is validated.
    /// </summary>
    public class GridRowValidationEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for one row.
        /// </summary>
        public GridRowValidationEventArgs(int rowHandle, object row)
        {
            RowHandle = rowHandle;
            Row = row;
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
        /// Set to false when the row is not valid.
        /// </summary>
        public bool IsValid { get; set; } = true;

        /// <summary>
        /// The error shown for an invalid row.
        /// </summary>
        public object ErrorContent { get; set; }

        /// <summary>
        /// Set to true when the handler decided.
        /// </summary>
        public bool Handled { get; set; }
    }

    /// <summary>
    /// Raised when a row failed validation; ExceptionMode says what the grid does then.
    /// </summary>
    public class InvalidRowExceptionEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for one row.
        /// </summary>
        public InvalidRowExceptionEventArgs(int rowHandle, object row, string errorText)
        {
            RowHandle = rowHandle;
            Row = row;
            ErrorText = errorText;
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
        /// The error.
        /// </summary>
        public string ErrorText { get; set; }

        /// <summary>
        /// What the grid does with the row.
        /// </summary>
        public ExceptionMode ExceptionMode { get; set; } = ExceptionMode.DisplayError;
    }

    /// <summary>
    /// Raised after the grid's items source changed.
    /// </summary>
    public class ItemsSourceChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Creates the arguments for the change.
        /// </summary>
        public ItemsSourceChangedEventArgs(object oldItemsSource, object newItemsSource)
        {
            OldItemsSource = oldItemsSource;
            NewItemsSource = newItemsSource;
        }

        /// <summary>
        /// The previous items source.
        /// </summary>
        public object OldItemsSource { get; }

        /// <summary>
        /// The new items source.
        /// </summary>
        public object NewItemsSource { get; }
    }

    /// <summary>
    /// Raised after the grid's selection changed.
    /// </summary>
    public class GridSelectionChangedEventArgs : EventArgs
    {
    }
}
