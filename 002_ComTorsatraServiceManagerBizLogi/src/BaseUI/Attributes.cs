using System;
using System.ComponentModel;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// The caption of a property in reports, cards and filters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayTextAttribute : Attribute
    {
        public DisplayTextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// The hint text shown for a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DescriptionTextAttribute : Attribute
    {
        public DescriptionTextAttribute(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// A category that also fixes its place among the categories of the object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class OrderedCategoryAttribute : CategoryAttribute
    {
        public OrderedCategoryAttribute(string category, int order)
            : base(category)
        {
            Order = order;
        }

        public int Order { get; }
    }

    /// <summary>
    /// The named edit mask of a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class EditMaskStringAttribute : Attribute
    {
        public EditMaskStringAttribute(EditMaskKeys editMask)
        {
            EditMask = editMask;
        }

        public EditMaskKeys EditMask { get; }
    }

    /// <summary>
    /// The .NET format string a property's values are shown with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayFormatStringAttribute : Attribute
    {
        public DisplayFormatStringAttribute(string format)
        {
            Format = format;
        }

        public string Format { get; }
    }

    /// <summary>
    /// Shows a property's text as a multi-line memo.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class MemoStringAttribute : Attribute
    {
    }

    /// <summary>
    /// Hides a report column until the user shows it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DefaultHiddenAttribute : Attribute
    {
    }

    /// <summary>
    /// Groups a report's rows by the column; the index orders several grouping columns.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class GroupByAttribute : Attribute
    {
        public GroupByAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }

    /// <summary>
    /// Sorts a report's rows by the column, ascending.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SortAttribute : Attribute
    {
    }

    /// <summary>
    /// Shows a property's value as a link. A link key names the target to go to; without one the
    /// property's own explorer opens.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ShowLinkButtonAttribute : Attribute
    {
        public ShowLinkButtonAttribute()
        {
        }

        public ShowLinkButtonAttribute(string linkKey)
        {
            LinkKey = linkKey;
        }

        public string LinkKey { get; }
    }

    /// <summary>
    /// Puts a property into the filter category of a filter's editor.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterCategoryAttribute : CategoryAttribute
    {
        public FilterCategoryAttribute()
            : base("Filter")
        {
        }
    }

    /// <summary>
    /// Puts a property into the common category of a report row or card.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CommonCategoryAttribute : CategoryAttribute
    {
        public CommonCategoryAttribute()
            : base("Common")
        {
        }
    }

    /// <summary>
    /// Shows a property only on servers licensed for the feature. The key is a value of the
    /// program's feature enum.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class FeatureAttribute : Attribute
    {
        public FeatureAttribute(object featureKey)
        {
            FeatureKey = (Enum)featureKey;
        }

        public Enum FeatureKey { get; }

        /// <summary>
        /// True: the feature must be there; false (FeatureNot): it must not.
        /// </summary>
        public virtual bool Visibility => true;
    }

    /// <summary>
    /// Shows a property only on servers that are not licensed for the feature.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public class FeatureNotAttribute : FeatureAttribute
    {
        public FeatureNotAttribute(object featureKey)
            : base(featureKey)
        {
        }

        public override bool Visibility => false;
    }

    /// <summary>
    /// A filter whose report the server sends page by page.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class PagingAttribute : Attribute
    {
    }

    /// <summary>
    /// A filter whose report the server sends whole.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class NoPagingAttribute : Attribute
    {
    }

    /// <summary>
    /// The version of a persisted class, as "major.minor"; VersionController appends it to the global version.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ClassVersionAttribute : Attribute
    {
        public ClassVersionAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
