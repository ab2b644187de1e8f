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
}
