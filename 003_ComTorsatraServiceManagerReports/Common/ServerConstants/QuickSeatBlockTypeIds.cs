using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the kinds of quick seat block: a list of games, a wizard, a banner.
    /// </summary>
    public class QuickSeatBlockTypeIds
    {
        public QuickSeatBlockTypeIds(TQuickSeatBlockTypeIds transport)
        {
            List = transport?.list.GetBaseGUID();
            Wizard = transport?.wizard.GetBaseGUID();
            Banner = transport?.banner.GetBaseGUID();
        }

        public BLBaseGUID List { get; }

        public BLBaseGUID Wizard { get; }

        public BLBaseGUID Banner { get; }
    }

    /// <summary>
    /// The ids of the statuses of quick seat blocks.
    /// </summary>
    public class QuickSeatBlockStatusIds
    {
        public QuickSeatBlockStatusIds(TQuickSeatBlockStatusIds transport)
        {
            Active = transport?.active.GetBaseGUID();
            Inactive = transport?.inactive.GetBaseGUID();
        }

        public BLBaseGUID Active { get; }

        public BLBaseGUID Inactive { get; }
    }
}
