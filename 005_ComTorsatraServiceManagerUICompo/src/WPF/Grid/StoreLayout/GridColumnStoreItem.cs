/*
 * Plain data holder for one grid column's saved layout, keyed by field name. It stores width,
 * visibility and visible position, sort order and index, group index, and optional total and group
 * summary types.
 */
using DevExpress.Data;
using System.Xml.Serialization;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.StoreLayout
{
    public class GridColumnStoreItem
    {
        public string FieldName { get; set; }
        public double Width { get; set; }
        public bool Visible { get; set; }
        public int VisibleIndex { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public int SortIndex { get; set; }
        public int GroupIndex { get; set; }
        public SummaryItemType? SummaryItemType { get; set; }
        public SummaryItemType? GroupSummaryItemType { get; set; }

    }
}
