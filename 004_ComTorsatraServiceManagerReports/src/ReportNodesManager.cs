using System.Collections.Generic;

using Com.Torsatra.ServiceManager.ReportsBase.Nodes;

namespace Com.Torsatra.ServiceManager.ReportsBase
{
    /// <summary>
    /// The report trees of the explorers: the registrators register the top nodes of each explorer
    /// by its name, and each explorer shows its own.
    /// </summary>
    public class ReportNodesManager
    {
        private readonly Dictionary<string, List<BLReportNode>> nodes = new Dictionary<string, List<BLReportNode>>();

        public static ReportNodesManager Instance { get; } = new ReportNodesManager();

        public void RegisterNode(string explorer, BLReportNode node)
        {
            if (!nodes.TryGetValue(explorer, out List<BLReportNode> explorerNodes))
            {
                explorerNodes = new List<BLReportNode>();
                nodes.Add(explorer, explorerNodes);
            }

            explorerNodes.Add(node);
        }

        /// <summary>
        /// The top nodes of the explorer in the order they were registered; empty for none.
        /// </summary>
        public IReadOnlyList<BLReportNode> GetNodes(string explorer)
        {
            return nodes.TryGetValue(explorer, out List<BLReportNode> explorerNodes) ? explorerNodes.ToArray() : new BLReportNode[0];
        }
    }
}
