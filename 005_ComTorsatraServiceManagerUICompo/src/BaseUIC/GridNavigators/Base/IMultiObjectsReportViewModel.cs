using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// A report that shows several objects at once, with a selection.
    /// </summary>
    public interface IMultiObjectsReportViewModel
    {
        IReadOnlyList<BLBase> SelectedObjects { get; }

        IReadOnlyList<BLBase> GetObjects();

        /// <summary>
        /// Raised when the selection changes.
        /// </summary>
        event EventHandler<ChangeObjectEventArgs> AfterSelectedObject;
    }
}
