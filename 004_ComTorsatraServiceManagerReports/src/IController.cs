using System.Collections.Generic;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// An explorer as its actions and navigation see it: the node and server open in it, its
    /// report, the selected rows and its root object.
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// True when the link leads to the explorer's own root object.
        /// </summary>
        bool IsRootObject(ILinkValue value);

        /// <summary>
        /// The tree node open in the explorer; a report node is a BLReportNode.
        /// </summary>
        object CurrentNode { get; }

        /// <summary>
        /// The server of the open node.
        /// </summary>
        IServer CurrentServer { get; }

        IReportContext CurrentReportContext { get; }

        ILinksManager LinksManager { get; }

        /// <summary>
        /// The rows selected in the open report.
        /// </summary>
        IReadOnlyList<BLBase> SelectedObjects { get; }

        /// <summary>
        /// The object the explorer is opened for, on which the tree's actions work.
        /// </summary>
        object GetRootObject();
    }
}
