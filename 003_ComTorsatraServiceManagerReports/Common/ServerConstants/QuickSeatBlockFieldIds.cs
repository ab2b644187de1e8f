using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the fields a quick seat block may have: its games, game attributes, tag, players
    /// filter and link.
    /// </summary>
    public class QuickSeatBlockFieldIds
    {
        public QuickSeatBlockFieldIds(TQuickSeatBlockFieldIds transport)
        {
            Games = transport?.games.GetBaseGUID();
            Attributes = transport?.attributes.GetBaseGUID();
            Tag = transport?.tag.GetBaseGUID();
            AccessRule = transport?.accessRule.GetBaseGUID();
            Link = transport?.link.GetBaseGUID();
        }

        public BLBaseGUID Games { get; }

        public BLBaseGUID Attributes { get; }

        public BLBaseGUID Tag { get; }

        public BLBaseGUID AccessRule { get; }

        public BLBaseGUID Link { get; }
    }
}
