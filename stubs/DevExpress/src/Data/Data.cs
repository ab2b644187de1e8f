// Stand-in for DevExpress data enums (DevExpress.Data, DevExpress.Export, DevExpress.Data.Filtering.Helpers): only the members this program calls.
namespace DevExpress.Data
{
    /// <summary>
    /// How a column is sorted.
    /// </summary>
    public enum ColumnSortOrder
    {
        /// <summary>Not sorted.</summary>
        None,
        /// <summary>Ascending.</summary>
        Ascending,
        /// <summary>Descending.</summary>
        Descending
    }

    /// <summary>
    /// The kind of a column summary.
    /// </summary>
    public enum SummaryItemType
    {
        /// <summary>Sum of the values.</summary>
        Sum,
        /// <summary>Smallest value.</summary>
        Min,
        /// <summary>Largest value.</summary>
        Max,
        /// <summary>Number of values.</summary>
        Count,
        /// <summary>Average of the values.</summary>
        Average,
        /// <summary>Computed by the program.</summary>
        Custom,
        /// <summary>No summary.</summary>
        None
    }
}

namespace DevExpress.Export
{
    /// <summary>
    /// Whether a paste adds rows or overwrites the selected ones.
    /// </summary>
    public enum PasteMode
    {
        /// <summary>Pasted rows are added at the end.</summary>
        Append,
        /// <summary>Pasted rows overwrite the rows from the focused one on.</summary>
        Update
    }
}

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>
    /// Creates the nodes of a filter editor.
    /// </summary>
    public interface INodesFactory
    {
    }
}
