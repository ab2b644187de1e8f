using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Com.Torsatra.ServiceManager.BaseUI;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.ReportsBase.Nodes
{
    /// <summary>
    /// A node of an explorer's report tree: a report with its row and filter types, default action,
    /// row and tree actions and the features it needs, or, without a row type, a folder of nodes.
    /// </summary>
    public class BLReportNode
    {
        /// <summary>
        /// A folder of nodes.
        /// </summary>
        public BLReportNode(string caption)
            : this(caption, null, null)
        {
        }

        /// <summary>
        /// A report whose rows, of rowType, are loaded through a filter of filterType.
        /// </summary>
        public BLReportNode(string caption, Type rowType, Type filterType)
        {
            Caption = caption;
            RowType = rowType;
            FilterType = filterType;
        }

        public string Caption { get; }

        /// <summary>
        /// The type of the report's rows, a BLBase; null for a folder.
        /// </summary>
        public Type RowType { get; }

        /// <summary>
        /// The type of the report's filter, a BLBaseFilter that the server gets as its transport.
        /// </summary>
        public Type FilterType { get; }

        public bool IsReport => RowType != null;

        /// <summary>
        /// The action a double-click on rows runs; without one the rows open as cards.
        /// </summary>
        public Type DefaultActionType { get; set; }

        public IList<Type> RowActionTypes { get; } = new List<Type>();

        public IList<Type> TreeActionTypes { get; } = new List<Type>();

        public IList<BLReportNode> Children { get; } = new List<BLReportNode>();

        /// <summary>
        /// The features a server needs for the node to be shown; null for none.
        /// </summary>
        public FeaturesSet Features { get; set; }

        /// <summary>
        /// Whether the report's rows may open as cards.
        /// </summary>
        public bool IsOpenCardAllowed { get; set; } = true;

        public IAction DefaultAction => DefaultActionType == null ? null : ActionManager.Instance.GetAction(DefaultActionType);

        public IReadOnlyList<IAction> RowActions => RowActionTypes.Select(ActionManager.Instance.GetAction).ToList();

        public IReadOnlyList<IAction> TreeActions => TreeActionTypes.Select(ActionManager.Instance.GetAction).ToList();

        /// <summary>
        /// A new filter for the server, through the filter's (IServer) constructor or, without one,
        /// its parameterless one, public or not.
        /// </summary>
        public BLBaseFilter CreateFilter(IServer server)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            ConstructorInfo withServer = FilterType.GetConstructor(flags, null, new[] { typeof(IServer) }, null);
            return withServer != null
                ? (BLBaseFilter)withServer.Invoke(new object[] { server })
                : (BLBaseFilter)Activator.CreateInstance(FilterType, true);
        }

        public override string ToString() => Caption;
    }
}
