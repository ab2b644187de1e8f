/*
 * Holds the ids of the eight contest types, read once from the transport object into get-only
 * properties. BLConstants builds it from its contestTypeIds field.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the contest types.
    /// </summary>
    public class BLContestTypeIds
    {
        public BLContestTypeIds(TContestTypeIds transport)
        {
            // Each id is read from its own field, independently of the others. A null transport
            // makes ?. skip every call, leaving all eight ids null.
            CashDrop = transport?.cashDrop.GetBaseGUID();
            CashDropV2 = transport?.cashDropV2.GetBaseGUID();
            Lottery = transport?.lottery.GetBaseGUID();
            Tlt = transport?.tlt.GetBaseGUID();
            Hcl = transport?.hcl.GetBaseGUID();
            Scl = transport?.scl.GetBaseGUID();
            Activity = transport?.activity.GetBaseGUID();
            MissionBased = transport?.missionBased.GetBaseGUID();
        }

        public BLBaseGUID CashDrop { get; }

        public BLBaseGUID CashDropV2 { get; }

        public BLBaseGUID Lottery { get; }

        public BLBaseGUID Tlt { get; }

        public BLBaseGUID Hcl { get; }

        public BLBaseGUID Scl { get; }

        public BLBaseGUID Activity { get; }

        public BLBaseGUID MissionBased { get; }
    }
}
