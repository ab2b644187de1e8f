/*
 * Holds the ids of the three user statuses, read once from transport into get-only properties.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the statuses of users (players and affiliates).
    /// </summary>
    public class BLUserStatuses
    {
        public BLUserStatuses(TUserStatuses transport)
        {
            // With a null transport, ?. stops before each GetBaseGUID call, leaving all three
            // statuses null.
            Enabled = transport?.enabled.GetBaseGUID();
            Disabled = transport?.disabled.GetBaseGUID();
            Suspended = transport?.suspended.GetBaseGUID();
        }

        public BLBaseGUID Enabled { get; }

        public BLBaseGUID Disabled { get; }

        public BLBaseGUID Suspended { get; }
    }
}
