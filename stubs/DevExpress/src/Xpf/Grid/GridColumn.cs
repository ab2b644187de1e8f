// Stand-in for the DevExpress WPF grid column (DevExpress.Xpf.Grid): only the members this program calls.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A grid column: the row field it shows, its header, and its layout state.
    /// </summary>
    public class GridColumn : FrameworkContentElement
    {
        /// <summary>
        /// The column's header.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register(nameof(Header), typeof(object), typeof(GridColumn),
                new PropertyMetadata(null, (d, e) => ((GridColumn)d).Sync()));

        private double width = double.NaN;
        private double minWidth;
        private bool visible = true;

        /// <summary>
        /// The row field the column shows; a dotted path reads nested properties.
        /// </summary>
        public string FieldName { get; set; }

        /// <summary>
        /// The column's header.
        /// </summary>
        public object Header
        {
            get => GetValue(HeaderProperty);
            set => SetValue(HeaderProperty, value);
        }

        /// <summary>
        /// Whether the cells cannot be edited.
        /// </summary>
        public bool ReadOnly { get; set; }

        /// <summary>
        /// Whether the cells can be edited; False wins over ReadOnly.
        /// </summary>
        public DefaultBoolean AllowEditing { get; set; } = DefaultBoolean.Default;

        /// <summary>
        /// The template of the cells, or null for text cells.
        /// </summary>
        public DataTemplate CellTemplate { get; set; }

        /// <summary>
        /// Whether the column can get the focus.
        /// </summary>
        public bool AllowFocus { get; set; } = true;

        /// <summary>
        /// The column's place among the group columns, or -1.
        /// </summary>
        public int GroupIndex { get; set; } = -1;

        /// <summary>
        /// The column's place among the sort columns, or -1.
        /// </summary>
        public int SortIndex { get; set; } = -1;

        /// <summary>
        /// How the column is sorted.
        /// </summary>
        public ColumnSortOrder SortOrder { get; set; }

        /// <summary>
        /// Whether the column is shown.
        /// </summary>
        public bool Visible
        {
            get => this.visible;
            set
            {
                this.visible = value;
                Sync();
            }
        }

        /// <summary>
        /// The column's place among the shown columns.
        /// </summary>
        public int VisibleIndex { get; set; }

        /// <summary>
        /// The smallest width the user can give the column.
        /// </summary>
        public double MinWidth
        {
            get => this.minWidth;
            set
            {
                this.minWidth = value;
                Sync();
            }
        }

        /// <summary>
        /// The column's width.
        /// </summary>
        public GridColumnWidth Width
        {
            get => new GridColumnWidth(this.width);
            set
            {
                this.width = value.Value;
                Sync();
            }
        }

        /// <summary>
        /// The width the column has on screen, or the set width while it is not shown.
        /// </summary>
        public double ActualWidth
        {
            get
            {
                if (PresenterColumn != null && PresenterColumn.ActualWidth > 0)
                {
                    return PresenterColumn.ActualWidth;
                }
                return double.IsNaN(this.width) ? 0d : this.width;
            }
        }

        /// <summary>
        /// Whether the cells can be edited.
        /// </summary>
        internal bool IsEditable => AllowEditing != DefaultBoolean.False && !ReadOnly;

        /// <summary>
        /// The data grid column that shows this column, while the grid is shown.
        /// </summary>
        internal DataGridColumn PresenterColumn { get; set; }

        /// <summary>
        /// Copies the header, width and visibility to the shown column.
        /// </summary>
        internal void Sync()
        {
            if (PresenterColumn == null)
            {
                return;
            }
            PresenterColumn.Header = Header;
            PresenterColumn.MinWidth = this.minWidth;
            if (!double.IsNaN(this.width))
            {
                PresenterColumn.Width = new DataGridLength(this.width);
            }
            PresenterColumn.Visibility = this.visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
