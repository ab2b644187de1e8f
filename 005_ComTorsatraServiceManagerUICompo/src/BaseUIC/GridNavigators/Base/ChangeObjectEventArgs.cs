using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// The objects selected after a selection change; empty when nothing is selected.
    /// </summary>
    public class ChangeObjectEventArgs : EventArgs
    {
        public ChangeObjectEventArgs()
            : this(new List<BLBase>())
        {
        }

        public ChangeObjectEventArgs(BLBase obj)
            : this(new List<BLBase> { obj })
        {
        }

        public ChangeObjectEventArgs(IReadOnlyList<BLBase> objects)
        {
            Objects = objects;
        }

        public IReadOnlyList<BLBase> Objects { get; }
    }
}
