using System;
using System.Drawing;
using Com.Torsatra.ServiceManager.BaseUI.Formatters;

namespace Com.Torsatra.ServiceManager.BaseUI.Property
{
    /// <summary>
    /// How the objects of one report type are shown: a descriptor per property plus object-level
    /// formatting.
    /// </summary>
    public interface IObjectPropertiesDescriptor
    {
        /// <summary>
        /// The report object type this descriptor describes.
        /// </summary>
        Type ObjectType { get; }

        /// <summary>
        /// The property's descriptor; null when the property has none.
        /// </summary>
        IPropertyDescriptor GetPropertyDescriptor(string propertyName);

        /// <summary>
        /// The row colour; null when rows keep the default colour.
        /// </summary>
        IObjectFormatter<Color?> ColorFormatter { get; }

        /// <summary>
        /// Whether rows keep their full height instead of collapsing long text.
        /// </summary>
        bool DoNotCollapseRow { get; }
    }
}
