/*
 * Saves and restores a grid's column layout and filter as XML, using the GridControlStore shape
 * for both directions. Saving records each column's position, visibility, rendered width, sort,
 * grouping and any summary types the view model reports. Restoring matches stored columns to grid
 * columns by field name, skipping blank or unknown names, and applies their settings. It then
 * restores the filter and hands the collected summary types back to the view model. A stream
 * written by SaveLayoutToStream is the input RestoreLayoutFromStream expects.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

using DevExpress.Data;
using DevExpress.Xpf.Grid;

using Com.Torsatra.ServiceManager.UIComponents.WPF.Grid.StoreLayout;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid.Wpf
{
    public static class ReportGridStoreLayout
    {
        public static void SaveLayoutToStream(Stream stream, GridControl gridControl, ReportGridViewModel reportGridViewModel)
        {
            var totalSummaryItemTypes = reportGridViewModel.GetTotalSummaryItemTypes();
            var groupTotalSummaryItemTypes = reportGridViewModel.GetGroupTotalSummaryItemTypes();
            // Every grid column is stored, hidden ones included, together with the grid's current
            // filter string.
            var data = new GridControlStore
            {
                Columns = gridControl.Columns
                    .Select(gridColumn => GetGridColumnStoreItem(gridColumn, totalSummaryItemTypes, groupTotalSummaryItemTypes))
                    .ToArray(),
                FilterString = gridControl.FilterString
            };

            GetSerializer().Serialize(stream, data);
        }

        private static GridColumnStoreItem GetGridColumnStoreItem(GridColumn gridColumn, IReadOnlyDictionary<string, SummaryItemType> totalSummaries, IReadOnlyDictionary<string, SummaryItemType> groupTotalSummaries)
        {
            var fieldName = gridColumn.FieldName;
            // ActualWidth is stored, so the saved value is the width as rendered.
            var gridColumnStoreItem = new GridColumnStoreItem
            {
                FieldName = fieldName,
                VisibleIndex = gridColumn.VisibleIndex,
                Visible = gridColumn.Visible,
                Width = gridColumn.ActualWidth,
                SortOrder = gridColumn.SortOrder,
                SortIndex = gridColumn.SortIndex,
                GroupIndex = gridColumn.GroupIndex
            };
            // Summary types are optional: a null dictionary, or a column missing from it, leaves
            // the stored type null.
            if (totalSummaries != null && totalSummaries.ContainsKey(fieldName))
            {
                gridColumnStoreItem.SummaryItemType = totalSummaries[fieldName];
            }

            if (groupTotalSummaries != null && groupTotalSummaries.ContainsKey(fieldName))
            {
                gridColumnStoreItem.GroupSummaryItemType = groupTotalSummaries[fieldName];
            }

            return gridColumnStoreItem;
        }

        public static void RestoreLayoutFromStream(Stream stream, GridControl gridControl, ReportGridViewModel reportGridViewModel)
        {
            var data = (GridControlStore)GetSerializer().Deserialize(stream);
            var presentTotalSummaryItemTypes = new Dictionary<string, SummaryItemType>();
            var presentGroupTotalSummaryItemTypes = new Dictionary<string, SummaryItemType>();

            foreach (var gridColumnStore in data.Columns)
            {
                var fieldName = gridColumnStore.FieldName;
                if (string.IsNullOrWhiteSpace(fieldName)) continue;

                // Grid columns missing from the stream keep their current settings, and stored
                // columns that the grid lacks are ignored.
                var gridColumn = gridControl.Columns[fieldName];
                if (gridColumn == null) continue;

                // The stored double is turned back into a grid column width.
                gridColumn.Width = (GridColumnWidth) gridColumnStore.Width;
                gridColumn.VisibleIndex = gridColumnStore.VisibleIndex;
                gridColumn.Visible = gridColumnStore.Visible;
                gridColumn.SortOrder = gridColumnStore.SortOrder;
                gridColumn.SortIndex = gridColumnStore.SortIndex;
                gridColumn.GroupIndex = gridColumnStore.GroupIndex;
                var summaryItemType = gridColumnStore.SummaryItemType;
                if (summaryItemType != null) presentTotalSummaryItemTypes.Add(fieldName, summaryItemType.Value);

                var groupSummaryItemType = gridColumnStore.GroupSummaryItemType;
                if (groupSummaryItemType != null) presentGroupTotalSummaryItemTypes.Add(fieldName, groupSummaryItemType.Value);

            }

            // The filter is restored as stored, after all columns, so it applies to the restored
            // layout.
            gridControl.FilterString = data.FilterString;
            // Summary types are handed over only if at least one column had one. A layout without
            // summaries leaves the view model's current summaries unchanged.
            if (presentTotalSummaryItemTypes.Any()) reportGridViewModel.SetTotalSummaryItemTypes(presentTotalSummaryItemTypes);
            if (presentGroupTotalSummaryItemTypes.Any()) reportGridViewModel.SetGroupTotalSummaryItemTypes(presentGroupTotalSummaryItemTypes);
        }

        private static XmlSerializer GetSerializer()
        {
            // Each call builds a new serializer for GridControlStore, the one type both save and
            // restore use.
            return new XmlSerializer(typeof(GridControlStore));
        }
    }
}
