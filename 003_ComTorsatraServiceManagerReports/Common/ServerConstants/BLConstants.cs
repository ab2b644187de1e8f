using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The server's fixed ids of enum-like values, by group, as the session data brings them.
    /// Each group is a class of its own whose properties are the ids.
    /// </summary>
    public class BLConstants
    {
        public BLConstants(TConstants transport)
        {
            InitiatorTypes = new BLInitiatorTypes(transport?.initiatorTypes);
        }

        public BLInitiatorTypes InitiatorTypes { get; }
    }

    /// <summary>
    /// The ids of the kinds of initiator of a change.
    /// </summary>
    public class BLInitiatorTypes
    {
        public BLInitiatorTypes(TInitiatorTypes transport)
        {
            Admin = transport?.admin.GetBaseGUID();
            Player = transport?.player.GetBaseGUID();
            System = transport?.system.GetBaseGUID();
        }

        public BLBaseGUID Admin { get; }

        public BLBaseGUID Player { get; }

        public BLBaseGUID System { get; }
    }
}
