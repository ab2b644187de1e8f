using System.ComponentModel;
using System.Reflection;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A report column: a property wrapper with the CLR property behind it and its link and grid
    /// settings.
    /// </summary>
    public class PropDescWrapper : DescWrapper
    {
        public PropDescWrapper(PropertyDescriptor propDesc, PropertyInfo propertyInfo)
            : base(propDesc)
        {
            PropertyInfo = propertyInfo;
        }

        public PropertyInfo PropertyInfo { get; }

        /// <summary>
        /// Whether the value is shown as a link (ShowLinkButton).
        /// </summary>
        public bool IsShowLink => GetAttribute<ShowLinkButtonAttribute>() != null;

        /// <summary>
        /// The link target named by ShowLinkButton; null opens the property's explorer.
        /// </summary>
        public string ShowLinkKey => GetAttribute<ShowLinkButtonAttribute>()?.LinkKey;

        /// <summary>
        /// Whether the link is shown to a faces admin too; no by default.
        /// </summary>
        public bool ShowLinkForFacesAdmin => false;

        /// <summary>
        /// Whether the column only separates bands; no by default.
        /// </summary>
        public bool IsSplitter => false;

        public string SplitterName => null;

        public bool IsDefaultHidden => GetAttribute<DefaultHiddenAttribute>() != null;

        public bool AllowSort => true;

        /// <summary>
        /// Position among the sorted columns; -1 for an unsorted column.
        /// </summary>
        public int SortIndex => -1;

        /// <summary>
        /// Sort direction; null for an unsorted column.
        /// </summary>
        public bool? SortedByAscending => null;

        /// <summary>
        /// Position among the grouped columns; -1 for a column the report is not grouped by.
        /// </summary>
        public int GroupBy => -1;

        public bool AllowMerge => false;

        /// <summary>
        /// Numbers are aligned to the far side.
        /// </summary>
        public bool FarAlignment => Utils.TypeHelper.IsNumeric(PropertyType);
    }
}
