using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.ExplorerLink
{
    /// <summary>
    /// A link to the explorer of who did or owns something (an initiator, such as a clan), named
    /// by the initiator; no link for none.
    /// </summary>
    [Serializable]
    public class InitiatorExplorerLink : ExplorerLink
    {
        public InitiatorExplorerLink(BLInitiator initiator, IServer server)
            : base(initiator?.Id, initiator?.Name, true)
        {
            InitiatorType = initiator?.Type;
        }

        /// <summary>
        /// The kind of initiator, which tells the explorer the link opens.
        /// </summary>
        public BLBaseGUID InitiatorType { get; }
    }
}
