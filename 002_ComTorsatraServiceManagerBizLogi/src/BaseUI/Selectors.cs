using System;
using System.Collections.Generic;

namespace Com.Torsatra.ServiceManager.BaseUI
{
    /// <summary>
    /// A filter value that the filter editor shows as a drop-down of fixed items plus one custom
    /// item that stands for free text.
    /// </summary>
    public interface ICustomItemSingleSelector : ICloneable
    {
        /// <summary>
        /// The items of the drop-down, in display order.
        /// </summary>
        IReadOnlyList<object> Items { get; }

        /// <summary>
        /// The item that lets the user type a value.
        /// </summary>
        object CustomItem { get; }

        /// <summary>
        /// The chosen item, or the typed text.
        /// </summary>
        object SelectedValue { get; set; }
    }

    /// <summary>
    /// A selector whose chosen value is an object of its own, read and restored as a whole.
    /// </summary>
    public interface ISelectorValue
    {
        object Object { get; set; }
    }
}
