using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Base
{
    /// <summary>
    /// A report with one current object.
    /// </summary>
    public interface ISingleObjectReportViewModel
    {
        /// <summary>
        /// The current object; null when there is none.
        /// </summary>
        BLBase Object { get; }

        /// <summary>
        /// Raised when the current object changes.
        /// </summary>
        event EventHandler<ChangeObjectEventArgs> AfterSelectedObject;
    }
}
