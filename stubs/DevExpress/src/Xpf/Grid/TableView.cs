// Stand-in for the DevExpress WPF table view (DevExpress.Xpf.Grid): only the members this program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Export;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Delegate of TableView.ClipboardRowCellValuePasting.
    /// </summary>
    public delegate void ClipboardRowCellValuePastingEventHandler(object sender, ClipboardRowCellValuePastingEventArgs e);

    /// <summary>
    /// Delegate of TableView.ClipboardRowPasting.
    /// </summary>
    public delegate void ClipboardRowPastingEventHandler(object sender, ClipboardRowPastingEventArgs e);

    /// <summary>
    /// Shows the grid's rows in a table (a WPF DataGrid), with editing, selection, copy and paste.
    /// </summary>
    public class TableView : GridViewBase
    {
        private readonly DataGrid dataGrid;
        private bool publishingSelection;
        private bool builtOnLoad;

        /// <summary>
        /// Creates the view.
        /// </summary>
        public TableView()
        {
            this.dataGrid = new DataGrid
            {
                AutoGenerateColumns = false,
                CanUserAddRows = false,
                CanUserDeleteRows = false,
                HeadersVisibility = DataGridHeadersVisibility.Column,
                SelectionMode = DataGridSelectionMode.Extended
            };
            this.dataGrid.SelectionChanged += (sender, args) => OnPresenterSelectionChanged();
            this.dataGrid.SelectedCellsChanged += (sender, args) => OnPresenterSelectionChanged();
            this.dataGrid.CurrentCellChanged += (sender, args) => OnPresenterCurrentCellChanged();
            this.dataGrid.PreparingCellForEdit += (sender, args) => ActiveEditor = args.EditingElement;
            this.dataGrid.CellEditEnding += OnCellEditEnding;
            this.dataGrid.RowEditEnding += OnRowEditEnding;
            this.dataGrid.ContextMenuOpening += OnContextMenuOpening;
            // XAML sets the view's own properties after it is given to the grid, so the columns
            // are built again once the grid is shown.
            this.dataGrid.Loaded += (sender, args) =>
            {
                if (!this.builtOnLoad)
                {
                    this.builtOnLoad = true;
                    RebuildColumns();
                }
            };
            CommandManager.AddPreviewExecutedHandler(this.dataGrid, OnPreviewCommandExecuted);
        }

        /// <summary>
        /// Raised for each pasted cell before its value is written.
        /// </summary>
        public event ClipboardRowCellValuePastingEventHandler ClipboardRowCellValuePasting;

        /// <summary>
        /// Raised for each pasted row before its cells are written.
        /// </summary>
        public event ClipboardRowPastingEventHandler ClipboardRowPasting;

        /// <summary>
        /// Whether the columns share the view's width.
        /// </summary>
        public bool AutoWidth { get; set; }

        /// <summary>
        /// Whether a header click sorts.
        /// </summary>
        public bool AllowSorting { get; set; } = true;

        /// <summary>
        /// What the keyboard moves between.
        /// </summary>
        public GridViewNavigationStyle NavigationStyle { get; set; } = GridViewNavigationStyle.Cell;

        /// <summary>
        /// The open cell editor, or null.
        /// </summary>
        public object ActiveEditor { get; private set; }

        /// <summary>
        /// The grid the view shows.
        /// </summary>
        public GridControl Grid => GridOwner;

        /// <summary>
        /// The context menu of the view.
        /// </summary>
        public GridPopupMenu GridMenu { get; } = new GridPopupMenu();

        /// <summary>
        /// Actions that customize the group footer menu.
        /// </summary>
        public BarManagerActionCollection GroupFooterMenuCustomizations { get; } = new BarManagerActionCollection();

        /// <summary>
        /// Actions that customize the total summary menu.
        /// </summary>
        public BarManagerActionCollection TotalSummaryMenuCustomizations { get; } = new BarManagerActionCollection();

        /// <summary>
        /// Whether a paste adds rows or overwrites rows from the focused one on.
        /// </summary>
        public PasteMode PasteMode { get; set; } = PasteMode.Update;

        /// <summary>
        /// Commits and closes an open cell editor.
        /// </summary>
        public override void CloseEditor()
        {
            // Commits the whole row, not just the cell, so closing an editor also ends the row
            // edit and runs ValidateEditedRow through OnRowEditEnding. DevExpress CloseEditor
            // posts only the active editor's value and does not end the row's edit.
            this.dataGrid.CommitEdit(DataGridEditingUnit.Row, true);
            ActiveEditor = null;
        }

        /// <summary>
        /// Sizes each column to its content, not below its MinWidth.
        /// </summary>
        public void BestFitColumns()
        {
            GridControl grid = Grid;
            if (grid == null)
            {
                return;
            }
            foreach (GridColumn column in grid.Columns.Where(column => column.PresenterColumn != null))
            {
                column.PresenterColumn.Width = DataGridLength.Auto;
            }
            this.dataGrid.UpdateLayout();
            foreach (GridColumn column in grid.Columns.Where(column => column.PresenterColumn != null))
            {
                column.Width = Math.Max(column.PresenterColumn.ActualWidth, column.MinWidth);
            }
        }

        /// <summary>
        /// Tells which row and cell lie under a point given relative to the view.
        /// </summary>
        public TableViewHitInfo CalcHitInfo(Point point)
        {
            var hit = InputHitTest(point) as DependencyObject;
            DataGridCell cell = null;
            DataGridRow row = null;
            for (DependencyObject current = hit; current != null && row == null; current = ParentOf(current))
            {
                cell = cell ?? current as DataGridCell;
                row = current as DataGridRow;
            }
            if (row == null)
            {
                return new TableViewHitInfo(GridControl.InvalidRowHandle, null, false, false);
            }
            // Row handles in this stub are indices into Grid.Rows, the source list, whatever the
            // sort order. DevExpress row handles follow the grid's sorted and grouped order
            // instead.
            int rowHandle = Grid?.Rows.IndexOf(row.Item) ?? GridControl.InvalidRowHandle;
            GridColumn column = cell == null ? null : ToGridColumn(cell.Column);
            return new TableViewHitInfo(rowHandle < 0 ? GridControl.InvalidRowHandle : rowHandle, column, true, cell != null);
        }

        /// <summary>
        /// Returns the selected cells.
        /// </summary>
        public IList<GridCell> GetSelectedCells()
        {
            IList rows = Grid?.Rows ?? new object[0];
            return this.dataGrid.SelectedCells
                .Select(info => new GridCell(rows.IndexOf(info.Item), info.Item, ToGridColumn(info.Column)))
                .Where(cell => cell.Column != null)
                .ToList();
        }

        /// <summary>
        /// Returns the element that shows the row of the given handle, or null while it is not shown.
        /// </summary>
        public FrameworkElement GetRowElementByRowHandle(int rowHandle)
        {
            return rowHandle < 0 ? null : this.dataGrid.ItemContainerGenerator.ContainerFromIndex(rowHandle) as FrameworkElement;
        }

        /// <summary>
        /// Pastes the clipboard text: one row per line, one cell per tab-separated value, from the
        /// current column on. In Append mode the rows are added; in Update mode they overwrite the
        /// rows from the focused one on.
        /// </summary>
        public virtual void OnPaste()
        {
            GridControl grid = Grid;
            if (grid == null || !grid.RaisePastingFromClipboard())
            {
                return;
            }
            string text = ClipboardUtils.GetText(TextDataFormat.Text);
            List<GridColumn> columns = grid.Columns.Where(column => column.Visible).ToList();
            int firstColumn = Math.Max(0, columns.IndexOf(grid.CurrentColumn));
            IList rows = grid.Rows;
            int rowHandle = PasteMode == PasteMode.Append ? rows.Count : Math.Max(0, FocusedRowHandle);
            string[] lines = text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
            foreach (string line in lines.Where(line => line.Length > 0))
            {
                string[] values = line.Split('\t');
                object row = PasteMode == PasteMode.Append ? NewRow(rows) : grid.GetRow(rowHandle);
                if (row == null)
                {
                    break;
                }
                PasteRow(rowHandle, row, values, columns.Skip(firstColumn).ToList());
                rowHandle++;
            }
            RefreshAllRows();
        }

        internal override FrameworkElement CreatePresenter()
        {
            this.dataGrid.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(GridControl.ItemsSource)) { Source = DataControl });
            return this.dataGrid;
        }

        internal override void RebuildColumns()
        {
            GridControl grid = Grid;
            if (grid == null)
            {
                return;
            }
            this.dataGrid.Columns.Clear();
            this.dataGrid.AutoGenerateColumns = grid.Columns.Count == 0;
            this.dataGrid.CanUserSortColumns = AllowSorting;
            this.dataGrid.SelectionUnit = grid.SelectionMode == MultiSelectMode.Cell
                ? DataGridSelectionUnit.CellOrRowHeader
                : DataGridSelectionUnit.FullRow;
            this.dataGrid.SelectionMode = grid.SelectionMode == MultiSelectMode.None ? DataGridSelectionMode.Single : DataGridSelectionMode.Extended;
            foreach (GridColumn column in grid.Columns.OrderBy(column => column.VisibleIndex))
            {
                this.dataGrid.Columns.Add(CreateColumn(grid, column));
            }
            if (AutoWidth)
            {
                foreach (DataGridColumn column in this.dataGrid.Columns)
                {
                    column.Width = new DataGridLength(1, DataGridLengthUnitType.Star);
                }
            }
        }

        internal override void FocusColumn(GridColumn column)
        {
            if (column?.PresenterColumn != null)
            {
                this.dataGrid.CurrentColumn = column.PresenterColumn;
            }
        }

        internal override void SelectPresenterRows(IList<object> rows)
        {
            if (this.dataGrid.SelectionUnit == DataGridSelectionUnit.Cell)
            {
                return;
            }
            foreach (object row in rows)
            {
                if (!this.dataGrid.SelectedItems.Contains(row))
                {
                    this.dataGrid.SelectedItems.Add(row);
                }
            }
        }

        internal override IEnumerable<object> GetSelectedRows()
        {
            return this.dataGrid.SelectedCells.Select(info => info.Item)
                .Concat(this.dataGrid.SelectionUnit == DataGridSelectionUnit.Cell ? Enumerable.Empty<object>() : this.dataGrid.SelectedItems.Cast<object>())
                .Distinct()
                .ToList();
        }

        internal override void RefreshRow(int rowHandle)
        {
            if (GetRowElementByRowHandle(rowHandle) is DependencyObject row)
            {
                UpdateDisplayTexts(row);
            }
        }

        internal override void OnFocusedRowHandleChanged(int rowHandle)
        {
            base.OnFocusedRowHandleChanged(rowHandle);
            object row = Grid?.GetRow(rowHandle);
            if (row != null && !Equals(this.dataGrid.CurrentItem, row))
            {
                DataGridColumn column = Grid.CurrentColumn?.PresenterColumn ?? this.dataGrid.Columns.FirstOrDefault();
                if (column != null)
                {
                    this.dataGrid.CurrentCell = new DataGridCellInfo(row, column);
                }
            }
        }

        private static DependencyObject ParentOf(DependencyObject element)
        {
            return element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
        }

        private static void UpdateDisplayTexts(DependencyObject element)
        {
            if (element is TextBlock textBlock)
            {
                BindingOperations.GetMultiBindingExpression(textBlock, TextBlock.TextProperty)?.UpdateTarget();
            }
            int count = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < count; i++)
            {
                UpdateDisplayTexts(VisualTreeHelper.GetChild(element, i));
            }
        }

        private void RefreshAllRows()
        {
            for (int rowHandle = 0; rowHandle < (Grid?.VisibleRowCount ?? 0); rowHandle++)
            {
                RefreshRow(rowHandle);
            }
        }

        private GridColumn ToGridColumn(DataGridColumn column)
        {
            return Grid?.Columns.FirstOrDefault(gridColumn => ReferenceEquals(gridColumn.PresenterColumn, column));
        }

        private DataGridColumn CreateColumn(GridControl grid, GridColumn column)
        {
            var presenterColumn = new DataGridTemplateColumn
            {
                IsReadOnly = !column.IsEditable,
                SortMemberPath = column.FieldName,
                CanUserSort = AllowSorting && !string.IsNullOrEmpty(column.FieldName)
            };
            if (column.CellTemplate != null)
            {
                presenterColumn.CellTemplate = column.CellTemplate;
            }
            else
            {
                var text = new FrameworkElementFactory(typeof(TextBlock));
                var display = new MultiBinding { Converter = new DisplayTextConverter(grid, column) };
                display.Bindings.Add(new Binding());
                display.Bindings.Add(new Binding(column.FieldName ?? string.Empty) { Mode = BindingMode.OneWay });
                text.SetBinding(TextBlock.TextProperty, display);
                presenterColumn.CellTemplate = new DataTemplate { VisualTree = text };
                if (column.IsEditable && !string.IsNullOrEmpty(column.FieldName))
                {
                    // Every editable column without its own template edits through a plain TextBox
                    // bound to the field. DevExpress instead picks a default editor from the field
                    // type, such as a check box for a bool or a date editor for a DateTime.
                    var editor = new FrameworkElementFactory(typeof(TextBox));
                    editor.SetBinding(TextBox.TextProperty, new Binding(column.FieldName)
                    {
                        Mode = BindingMode.TwoWay,
                        UpdateSourceTrigger = UpdateSourceTrigger.LostFocus,
                        ValidatesOnDataErrors = true
                    });
                    presenterColumn.CellEditingTemplate = new DataTemplate { VisualTree = editor };
                }
            }
            column.PresenterColumn = presenterColumn;
            column.Sync();
            return presenterColumn;
        }

        private object NewRow(IList rows)
        {
            if (rows is System.ComponentModel.IBindingList bindingList && bindingList.AllowNew)
            {
                return bindingList.AddNew();
            }
            Type rowType = rows.GetType().GetInterfaces()
                .Where(type => type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
                .Select(type => type.GetGenericArguments()[0])
                .FirstOrDefault() ?? typeof(object);
            object row = Activator.CreateInstance(rowType);
            rows.Add(row);
            return row;
        }

        private void PasteRow(int rowHandle, object row, string[] values, List<GridColumn> columns)
        {
            int count = Math.Min(values.Length, columns.Count);
            var converted = new object[count];
            var failed = new bool[count];
            var errors = new List<string>();
            for (int i = 0; i < count; i++)
            {
                try
                {
                    converted[i] = FieldAccessor.ConvertTo(values[i], FieldAccessor.GetFieldType(row, columns[i].FieldName));
                }
                catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
                {
                    failed[i] = true;
                    errors.Add(columns[i].FieldName + ": " + (ex.InnerException ?? ex).Message);
                }
            }
            var rowArgs = new ClipboardRowPastingEventArgs(rowHandle, errors.Count == 0, string.Join(Environment.NewLine, errors));
            ClipboardRowPasting?.Invoke(this, rowArgs);
            if (rowArgs.Cancel)
            {
                return;
            }
            for (int i = 0; i < count; i++)
            {
                GridColumn column = columns[i];
                if (!column.IsEditable || FieldAccessor.IsReadOnly(row, column.FieldName))
                {
                    continue;
                }
                var cellArgs = new ClipboardRowCellValuePastingEventArgs(rowHandle, column, values[i], values[i], failed[i]);
                ClipboardRowCellValuePasting?.Invoke(this, cellArgs);
                if (cellArgs.Cancel)
                {
                    continue;
                }
                object value;
                try
                {
                    value = FieldAccessor.ConvertTo(cellArgs.Value, FieldAccessor.GetFieldType(row, column.FieldName));
                }
                catch (Exception ex) when (ex is FormatException || ex is NotSupportedException || ex is InvalidCastException || ex is OverflowException || ex is ArgumentException)
                {
                    continue;
                }
                object oldValue = FieldAccessor.GetValue(row, column.FieldName);
                FieldAccessor.SetValue(row, column.FieldName, value);
                if (!Equals(oldValue, value))
                {
                    RaiseCellValueChanged(rowHandle, row, column, oldValue, value);
                }
            }
        }

        private void OnPresenterSelectionChanged()
        {
            if (this.publishingSelection)
            {
                return;
            }
            this.publishingSelection = true;
            try
            {
                PublishSelection(GetSelectedRows());
            }
            finally
            {
                this.publishingSelection = false;
            }
        }

        private void OnPresenterCurrentCellChanged()
        {
            GridControl grid = Grid;
            if (grid == null)
            {
                return;
            }
            GridColumn column = ToGridColumn(this.dataGrid.CurrentColumn);
            if (column != null)
            {
                grid.CurrentColumn = column;
            }
            int rowHandle = grid.Rows.IndexOf(this.dataGrid.CurrentItem);
            if (rowHandle >= 0)
            {
                SetCurrentValue(FocusedRowHandleProperty, rowHandle);
            }
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            ActiveEditor = null;
            GridColumn column = ToGridColumn(e.Column);
            if (e.EditAction != DataGridEditAction.Commit || column == null)
            {
                return;
            }
            object row = e.Row.Item;
            object oldValue = FieldAccessor.GetValue(row, column.FieldName);
            // The binding writes the value after this event, so the change is read afterwards.
            Dispatcher.BeginInvoke(new Action(() =>
            {
                object value = FieldAccessor.GetValue(row, column.FieldName);
                if (!Equals(oldValue, value))
                {
                    RaiseCellValueChanged(Grid?.Rows.IndexOf(row) ?? GridControl.InvalidRowHandle, row, column, oldValue, value);
                }
            }));
        }

        private void OnRowEditEnding(object sender, DataGridRowEditEndingEventArgs e)
        {
            if (e.EditAction != DataGridEditAction.Commit)
            {
                return;
            }
            object row = e.Row.Item;
            e.Cancel = !ValidateEditedRow(Grid?.Rows.IndexOf(row) ?? GridControl.InvalidRowHandle, row);
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            DataGridCell cell = null;
            DataGridColumnHeader header = null;
            for (var current = e.OriginalSource as DependencyObject; current != null && cell == null && header == null; current = ParentOf(current))
            {
                cell = current as DataGridCell;
                header = current as DataGridColumnHeader;
            }
            GridColumn column = ToGridColumn(cell?.Column ?? header?.Column);
            GridMenu.MenuInfo = column == null ? null : new GridMenuInfo(column);
        }

        private void OnPreviewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Copy)
            {
                e.Handled = Grid != null && !Grid.RaiseCopyingToClipboard();
            }
            else if (e.Command == ApplicationCommands.Paste)
            {
                e.Handled = true;
                OnPaste();
            }
        }

        /// <summary>
        /// Shows a cell value as the grid's display text.
        /// </summary>
        private sealed class DisplayTextConverter : IMultiValueConverter
        {
            private readonly GridControl grid;
            private readonly GridColumn column;

            public DisplayTextConverter(GridControl grid, GridColumn column)
            {
                this.grid = grid;
                this.column = column;
            }

            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                object row = values[0];
                object value = values[1] == DependencyProperty.UnsetValue ? null : values[1];
                return this.grid.GetDisplayText(this.column, this.grid.Rows.IndexOf(row), value);
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
