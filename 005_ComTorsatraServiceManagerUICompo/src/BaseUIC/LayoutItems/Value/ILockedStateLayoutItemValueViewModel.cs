using System;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value
{
    /// <summary>
    /// A filter field that can be locked; locking one field changes the locks of the others.
    /// </summary>
    public interface ILockedStateLayoutItemValueViewModel : ILayoutItemValueViewModel
    {
        bool Locked { get; set; }

        /// <summary>
        /// Raised by the field when the user changes its lock, with the new enabled state.
        /// </summary>
        event Action<ILayoutItemValueViewModel, bool> LockedStateChanged;
    }
}
