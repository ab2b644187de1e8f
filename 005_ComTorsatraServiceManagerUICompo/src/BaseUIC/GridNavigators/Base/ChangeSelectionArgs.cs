using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// A row's selection check box was set or cleared.
    /// </summary>
    public class ChangeSelectionArgs : EventArgs
    {
        public ChangeSelectionArgs(bool value, BLBase obj)
        {
            Value = value;
            Object = obj;
        }

        /// <summary>
        /// The new state of the check box.
        /// </summary>
        public bool Value { get; }

        public BLBase Object { get; }
    }
}
