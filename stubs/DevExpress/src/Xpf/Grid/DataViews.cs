// Stand-in for DevExpress WPF grid views (DevExpress.Xpf.Grid): only the members this program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Mvvm.Xpf;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Base of the views: shows the rows of its grid and keeps the focused row.
    /// </summary>
    public abstract class DataViewBase : Control
    {
        /// <summary>
        /// The handle of the focused row.
        /// </summary>
        public static readonly DependencyProperty FocusedRowHandleProperty =
            DependencyProperty.Register(nameof(FocusedRowHandle), typeof(int), typeof(DataViewBase),
                new FrameworkPropertyMetadata(0, (d, e) => ((DataViewBase)d).OnFocusedRowHandleChanged((int)e.NewValue)));

        private FrameworkElement presenter;
        private bool selectingRows;

        /// <summary>
        /// The grid the view shows.
        /// </summary>
        public DataControlBase DataControl { get; private set; }

        /// <summary>
        /// The handle of the focused row.
        /// </summary>
        public int FocusedRowHandle
        {
            get => (int)GetValue(FocusedRowHandleProperty);
            set => SetValue(FocusedRowHandleProperty, value);
        }

        /// <summary>
        /// Commits and closes an open cell editor.
        /// </summary>
        public virtual void CloseEditor()
        {
        }

        /// <summary>
        /// Writes the shown columns and rows to a spreadsheet file.
        /// </summary>
        public void ExportToXls(string fileName)
        {
            var grid = DataControl as GridControl;
            var columns = grid?.Columns.Where(column => column.Visible).OrderBy(column => column.VisibleIndex).ToList() ?? new List<GridColumn>();
            var table = new List<IReadOnlyList<object>>
            {
                columns.Select(column => (object)Convert.ToString(column.Header ?? column.FieldName)).ToList()
            };
            for (int rowHandle = 0; grid != null && rowHandle < grid.VisibleRowCount; rowHandle++)
            {
                int handle = rowHandle;
                table.Add(columns.Select(column => (object)grid.GetCellDisplayText(handle, column)).ToList());
            }
            DevExpress.Spreadsheet.SpreadsheetXmlWriter.Write(fileName, "Sheet1", table);
        }

        /// <summary>
        /// The element that shows the rows.
        /// </summary>
        protected override int VisualChildrenCount => this.presenter == null ? 0 : 1;

        /// <summary>
        /// Returns the element that shows the rows.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return this.presenter;
        }

        /// <summary>
        /// Measures the element that shows the rows.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (this.presenter == null)
            {
                return new Size();
            }
            this.presenter.Measure(constraint);
            return this.presenter.DesiredSize;
        }

        /// <summary>
        /// Gives the element that shows the rows the whole area.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            this.presenter?.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        internal GridControl GridOwner => DataControl as GridControl;

        internal void Attach(DataControlBase dataControl)
        {
            DataControl = dataControl;
            this.presenter = CreatePresenter();
            AddVisualChild(this.presenter);
            RebuildColumns();
            InvalidateMeasure();
        }

        internal void Detach()
        {
            if (this.presenter != null)
            {
                RemoveVisualChild(this.presenter);
                this.presenter = null;
            }
            DataControl = null;
        }

        /// <summary>
        /// Creates the element that shows the rows of DataControl.
        /// </summary>
        internal abstract FrameworkElement CreatePresenter();

        internal virtual void RebuildColumns()
        {
        }

        internal virtual void FocusColumn(GridColumn column)
        {
        }

        /// <summary>
        /// Selects the given rows in the shown element, without copying the selection back to the grid.
        /// </summary>
        internal void SelectRows(IEnumerable rows)
        {
            if (rows == null || this.presenter == null)
            {
                return;
            }
            List<object> list = rows.Cast<object>().ToList();
            this.selectingRows = true;
            try
            {
                SelectPresenterRows(list);
            }
            finally
            {
                this.selectingRows = false;
            }
        }

        /// <summary>
        /// Adds the rows to the selection of the shown element.
        /// </summary>
        internal virtual void SelectPresenterRows(IList<object> rows)
        {
        }

        internal virtual IEnumerable<object> GetSelectedRows()
        {
            return null;
        }

        internal virtual void RefreshRow(int rowHandle)
        {
        }

        internal virtual void OnFocusedRowHandleChanged(int rowHandle)
        {
            if (GridOwner != null)
            {
                GridOwner.CurrentItem = GridOwner.GetRow(rowHandle);
            }
        }

        /// <summary>
        /// Copies the selection of the shown rows to the grid's SelectedItems and tells the grid.
        /// </summary>
        internal void PublishSelection(IEnumerable<object> rows)
        {
            GridControl grid = GridOwner;
            if (grid == null || this.selectingRows)
            {
                return;
            }
            IList selectedItems = grid.SelectedItems;
            if (selectedItems != null && !selectedItems.IsReadOnly && !selectedItems.IsFixedSize)
            {
                List<object> current = rows.ToList();
                if (!current.SequenceEqual(selectedItems.Cast<object>()))
                {
                    selectedItems.Clear();
                    foreach (object row in current)
                    {
                        selectedItems.Add(row);
                    }
                }
            }
            grid.RaiseSelectionChanged();
        }
    }

    /// <summary>
    /// Delegate of GridViewBase.CellValueChanged.
    /// </summary>
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    /// <summary>
    /// Base of the table and card views: cell changes and row validation.
    /// </summary>
    public abstract class GridViewBase : DataViewBase
    {
        /// <summary>
        /// The command run with a CellValueChangedArgs after a cell value changed.
        /// </summary>
        public static readonly DependencyProperty CellValueChangedCommandProperty =
            DependencyProperty.Register(nameof(CellValueChangedCommand), typeof(ICommand), typeof(GridViewBase));

        /// <summary>
        /// Raised after a cell value changed.
        /// </summary>
        public event CellValueChangedEventHandler CellValueChanged;

        /// <summary>
        /// Raised when an edited row is validated.
        /// </summary>
        public event EventHandler<GridRowValidationEventArgs> ValidateRow;

        /// <summary>
        /// Raised when an edited row failed validation.
        /// </summary>
        public event EventHandler<InvalidRowExceptionEventArgs> InvalidRowException;

        /// <summary>
        /// Whether the group panel is shown; the stand-in grid does not group.
        /// </summary>
        public bool ShowGroupPanel { get; set; } = true;

        /// <summary>
        /// The command run with a CellValueChangedArgs after a cell value changed.
        /// </summary>
        public ICommand CellValueChangedCommand
        {
            get => (ICommand)GetValue(CellValueChangedCommandProperty);
            set => SetValue(CellValueChangedCommandProperty, value);
        }

        internal void RaiseCellValueChanged(int rowHandle, object row, GridColumn column, object oldValue, object value)
        {
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, row, column, oldValue, value));
            ICommand command = CellValueChangedCommand;
            var args = new CellValueChangedArgs(row, column.FieldName, value);
            if (command != null && command.CanExecute(args))
            {
                command.Execute(args);
            }
        }

        /// <summary>
        /// Validates an edited row; returns false when the row is to stay in edit.
        /// </summary>
        internal bool ValidateEditedRow(int rowHandle, object row)
        {
            var validation = new GridRowValidationEventArgs(rowHandle, row);
            ValidateRow?.Invoke(this, validation);
            if (validation.IsValid)
            {
                return true;
            }
            var invalid = new InvalidRowExceptionEventArgs(rowHandle, row, Convert.ToString(validation.ErrorContent));
            InvalidRowException?.Invoke(this, invalid);
            switch (invalid.ExceptionMode)
            {
                case ExceptionMode.ThrowException:
                    throw new InvalidOperationException(invalid.ErrorText);
                case ExceptionMode.DisplayError:
                    MessageBox.Show(invalid.ErrorText, "Invalid row", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                default:
                    return true;
            }
        }
    }
}
