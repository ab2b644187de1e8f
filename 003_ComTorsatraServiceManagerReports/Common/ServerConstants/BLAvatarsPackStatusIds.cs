/*
 * Holds the ids of four avatar pack statuses, read from the transport object once at construction
 * into get-only properties that never change afterwards.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the statuses of avatar packs.
    /// </summary>
    public class BLAvatarsPackStatusIds
    {
        public BLAvatarsPackStatusIds(TAvatarsPackStatusIds transport)
        {
            // If transport is null, ?. skips the whole chain, so this id and the three below all
            // stay null.
            Draft = transport?.draft.GetBaseGUID();
            Published = transport?.published.GetBaseGUID();
            Archived = transport?.archived.GetBaseGUID();
            Deleted = transport?.deleted.GetBaseGUID();
        }

        public BLBaseGUID Draft { get; }

        public BLBaseGUID Published { get; }

        public BLBaseGUID Archived { get; }

        public BLBaseGUID Deleted { get; }
    }
}
