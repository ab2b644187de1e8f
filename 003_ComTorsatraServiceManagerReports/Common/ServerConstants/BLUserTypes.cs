/*
 * Holds the ids of the four user types, read once from transport into get-only properties.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the types of users.
    /// </summary>
    public class BLUserTypes
    {
        public BLUserTypes(TUserTypes transport)
        {
            // If transport is null, all four ids stay null, because ?. skips each GetBaseGUID
            // call.
            Admin = transport?.admin.GetBaseGUID();
            Player = transport?.player.GetBaseGUID();
            Webmaster = transport?.webmaster.GetBaseGUID();
            Agent = transport?.agent.GetBaseGUID();
        }

        public BLBaseGUID Admin { get; }

        public BLBaseGUID Player { get; }

        public BLBaseGUID Webmaster { get; }

        public BLBaseGUID Agent { get; }
    }
}
