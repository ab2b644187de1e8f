using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.QuickSeats
{
    /// <summary>
    /// Maps each kind of quick seat block to the server's id of it and back.
    /// </summary>
    public class QuickSeatBlockTypeEnumConverter : GuidEnumConverter<QuickSeatBlockType>
    {
        public QuickSeatBlockTypeEnumConverter(QuickSeatBlockTypeIds ids)
            : base(new Dictionary<QuickSeatBlockType, BLBaseGUID>
            {
                { QuickSeatBlockType.List, ids.List },
                { QuickSeatBlockType.Wizard, ids.Wizard },
                { QuickSeatBlockType.Banner, ids.Banner }
            })
        {
        }
    }

    /// <summary>
    /// Maps each status of a quick seat block to the server's id of it and back.
    /// </summary>
    public class QuickSeatBlockStatusEnumConverter : GuidEnumConverter<QuickSeatBlockStatus>
    {
        public QuickSeatBlockStatusEnumConverter(QuickSeatBlockStatusIds ids)
            : base(new Dictionary<QuickSeatBlockStatus, BLBaseGUID>
            {
                { QuickSeatBlockStatus.Active, ids.Active },
                { QuickSeatBlockStatus.Inactive, ids.Inactive }
            })
        {
        }
    }
}
