// Stand-in for the DevExpress WPF grid control (DevExpress.Xpf.Grid): only the members this program calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Base of the data controls: the items source, the selection, the current item and the view
    /// that shows them.
    /// </summary>
    public abstract class DataControlBase : Control
    {
        /// <summary>
        /// The rows.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(object), typeof(DataControlBase),
                new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));

        /// <summary>
        /// The list the selected rows are kept in.
        /// </summary>
        public static readonly DependencyProperty SelectedItemsProperty =
            DependencyProperty.Register(nameof(SelectedItems), typeof(IList), typeof(DataControlBase),
                new PropertyMetadata(null, (d, e) => ((DataControlBase)d).View?.SelectRows(((DataControlBase)d).SelectedItems)));

        /// <summary>
        /// The focused row.
        /// </summary>
        public static readonly DependencyProperty CurrentItemProperty =
            DependencyProperty.Register(nameof(CurrentItem), typeof(object), typeof(DataControlBase),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// The view that shows the rows.
        /// </summary>
        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register(nameof(View), typeof(DataViewBase), typeof(DataControlBase),
                new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnViewChanged((DataViewBase)e.OldValue, (DataViewBase)e.NewValue)));

        /// <summary>
        /// The rows.
        /// </summary>
        public object ItemsSource
        {
            get => GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// The list the selected rows are kept in.
        /// </summary>
        public IList SelectedItems
        {
            get => (IList)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        /// <summary>
        /// The focused row.
        /// </summary>
        public object CurrentItem
        {
            get => GetValue(CurrentItemProperty);
            set => SetValue(CurrentItemProperty, value);
        }

        /// <summary>
        /// The view that shows the rows.
        /// </summary>
        public DataViewBase View
        {
            get => (DataViewBase)GetValue(ViewProperty);
            set => SetValue(ViewProperty, value);
        }

        /// <summary>
        /// The number of rows shown.
        /// </summary>
        public int VisibleRowCount => Rows.Count;

        /// <summary>
        /// The rows as a list; row handles are indexes into it.
        /// </summary>
        internal IList Rows
        {
            get
            {
                switch (ItemsSource)
                {
                    case IList list:
                        return list;
                    case IEnumerable enumerable:
                        return enumerable.Cast<object>().ToList();
                    default:
                        return new object[0];
                }
            }
        }

        /// <summary>
        /// The view and the columns.
        /// </summary>
        protected override IEnumerator LogicalChildren
        {
            get { return LogicalChildList().GetEnumerator(); }
        }

        /// <summary>
        /// The view is the only visual child.
        /// </summary>
        protected override int VisualChildrenCount => View == null ? 0 : 1;

        /// <summary>
        /// Returns the view.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return View;
        }

        /// <summary>
        /// Measures the view.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            if (View == null)
            {
                return new Size();
            }
            View.Measure(constraint);
            return View.DesiredSize;
        }

        /// <summary>
        /// Gives the view the whole area.
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            View?.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }

        /// <summary>
        /// The logical children besides the view.
        /// </summary>
        internal virtual IEnumerable<object> LogicalChildList()
        {
            if (View != null)
            {
                yield return View;
            }
        }

        /// <summary>
        /// Called after the items source changed.
        /// </summary>
        internal virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
        }

        private void OnViewChanged(DataViewBase oldView, DataViewBase newView)
        {
            if (oldView != null)
            {
                oldView.Detach();
                RemoveVisualChild(oldView);
                RemoveLogicalChild(oldView);
            }
            if (newView != null)
            {
                AddLogicalChild(newView);
                AddVisualChild(newView);
                newView.Attach(this);
            }
            InvalidateMeasure();
        }
    }

    /// <summary>
    /// Delegate of GridControl.CustomColumnDisplayText.
    /// </summary>
    public delegate void CustomColumnDisplayTextEventHandler(object sender, CustomColumnDisplayTextEventArgs e);

    /// <summary>
    /// Delegate of GridControl.SelectionChanged.
    /// </summary>
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);

    /// <summary>
    /// A grid: rows from ItemsSource shown in columns by its View (a TableView when none is set).
    /// </summary>
    [ContentProperty(nameof(Columns))]
    public class GridControl : DataControlBase
    {
        /// <summary>
        /// The handle of no row.
        /// </summary>
        public const int InvalidRowHandle = int.MinValue;

        private GridColumn currentColumn;

        /// <summary>
        /// Creates an empty grid shown by a table view.
        /// </summary>
        public GridControl()
        {
            Columns = new GridColumnCollection();
            Columns.CollectionChanged += OnColumnsChanged;
            View = new TableView();
        }

        /// <summary>
        /// Raised after the items source changed.
        /// </summary>
        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;

        /// <summary>
        /// Raised before a paste; a handler may cancel it.
        /// </summary>
        public event EventHandler<PastingFromClipboardEventArgs> PastingFromClipboard;

        /// <summary>
        /// Raised before a copy; a handler may cancel it.
        /// </summary>
        public event EventHandler<CopyingToClipboardEventArgs> CopyingToClipboard;

        /// <summary>
        /// Raised for each shown cell; a handler may replace its text.
        /// </summary>
        public event CustomColumnDisplayTextEventHandler CustomColumnDisplayText;

        /// <summary>
        /// Raised after the selection changed.
        /// </summary>
        public event GridSelectionChangedEventHandler SelectionChanged;

        /// <summary>
        /// The columns.
        /// </summary>
        public GridColumnCollection Columns { get; }

        /// <summary>
        /// The focused column.
        /// </summary>
        public GridColumn CurrentColumn
        {
            get => this.currentColumn;
            set
            {
                this.currentColumn = value;
                View?.FocusColumn(value);
            }
        }

        /// <summary>
        /// The filter text; kept and stored with the layout.
        /// </summary>
        public string FilterString { get; set; }

        /// <summary>
        /// How rows or cells can be selected.
        /// </summary>
        public MultiSelectMode SelectionMode { get; set; }

        /// <summary>
        /// Returns the row of the given handle, or null.
        /// </summary>
        public object GetRow(int rowHandle)
        {
            IList rows = Rows;
            return rowHandle >= 0 && rowHandle < rows.Count ? rows[rowHandle] : null;
        }

        /// <summary>
        /// Returns the handle of the row shown at the given place, or InvalidRowHandle.
        /// </summary>
        public int GetRowHandleByVisibleIndex(int visibleIndex)
        {
            return visibleIndex >= 0 && visibleIndex < VisibleRowCount ? visibleIndex : InvalidRowHandle;
        }

        /// <summary>
        /// Returns the text a cell shows, after CustomColumnDisplayText.
        /// </summary>
        public string GetCellDisplayText(int rowHandle, GridColumn column)
        {
            object value = FieldAccessor.GetValue(GetRow(rowHandle), column?.FieldName);
            return GetDisplayText(column, rowHandle, value);
        }

        /// <summary>
        /// Returns the handles of the selected rows, in ascending order.
        /// </summary>
        public int[] GetSelectedRowHandles()
        {
            IList rows = Rows;
            IEnumerable<object> selected = View?.GetSelectedRows() ?? SelectedItems?.Cast<object>() ?? Enumerable.Empty<object>();
            return selected.Select(row => rows.IndexOf(row)).Where(handle => handle >= 0).Distinct().OrderBy(handle => handle).ToArray();
        }

        /// <summary>
        /// Adds the row of the given handle to the selection.
        /// </summary>
        public void SelectItem(int rowHandle)
        {
            object row = GetRow(rowHandle);
            if (row == null)
            {
                return;
            }
            IList selectedItems = SelectedItems;
            if (selectedItems != null && !selectedItems.Contains(row))
            {
                selectedItems.Add(row);
            }
            View?.SelectRows(new[] { row });
        }

        /// <summary>
        /// Shows the row's current values again.
        /// </summary>
        public void RefreshRow(int rowHandle)
        {
            View?.RefreshRow(rowHandle);
        }

        /// <summary>
        /// The stand-in grid has no detail views, so a master row has nothing to expand.
        /// </summary>
        public void ExpandMasterRow(int rowHandle)
        {
        }

        /// <summary>
        /// The stand-in grid has no detail views, so a master row has nothing to collapse.
        /// </summary>
        public void CollapseMasterRow(int rowHandle)
        {
        }

        /// <summary>
        /// The detail grid of a master row; the stand-in grid has none, so null.
        /// </summary>
        public DataControlBase GetDetail(int rowHandle)
        {
            return null;
        }

        /// <summary>
        /// The text of a cell value, after CustomColumnDisplayText.
        /// </summary>
        internal string GetDisplayText(GridColumn column, int rowHandle, object value)
        {
            string text = value == null ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.CurrentCulture);
            CustomColumnDisplayTextEventHandler handler = CustomColumnDisplayText;
            if (handler == null || column == null)
            {
                return text;
            }
            var args = new CustomColumnDisplayTextEventArgs(this, column, rowHandle, value, text);
            handler(this, args);
            return args.DisplayText;
        }

        internal bool RaisePastingFromClipboard()
        {
            var args = new PastingFromClipboardEventArgs(this);
            PastingFromClipboard?.Invoke(this, args);
            return !args.Handled;
        }

        internal bool RaiseCopyingToClipboard()
        {
            var args = new CopyingToClipboardEventArgs(this);
            CopyingToClipboard?.Invoke(this, args);
            return !args.Handled;
        }

        internal void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
        }

        internal override IEnumerable<object> LogicalChildList()
        {
            return base.LogicalChildList().Concat(Columns);
        }

        internal override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(oldValue, newValue));
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridColumn column in e.OldItems)
                {
                    RemoveLogicalChild(column);
                }
            }
            if (e.NewItems != null)
            {
                foreach (GridColumn column in e.NewItems)
                {
                    AddLogicalChild(column);
                }
            }
            View?.RebuildColumns();
        }
    }
}
