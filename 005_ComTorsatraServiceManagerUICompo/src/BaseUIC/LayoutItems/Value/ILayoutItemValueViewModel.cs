using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// The editor of one value in a layout. ValueChanged reports whether the value now differs from the
    /// one it was loaded with.
    /// </summary>
    public interface ILayoutItemValueViewModel
    {
        object GetValue();

        /// <summary>
        /// Loads a value.
        /// </summary>
        void SetValue(object value);

        /// <summary>
        /// Recomputes values that depend on the time, such as date ranges.
        /// </summary>
        void RefreshValue();

        event Action<ILayoutItemValueViewModel, bool> ValueChanged;

        bool IsReadOnly { get; set; }
    }
}
