using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// Maps each kind of tournament to the server's id of it and back.
    /// </summary>
    public class TourneyTypeEnumConverter : GuidEnumConverter<TourneyTypes>
    {
        public TourneyTypeEnumConverter(BLTourneyTypes ids)
            : base(new Dictionary<TourneyTypes, BLBaseGUID>
            {
                { TourneyTypes.Regular, ids.Regular },
                { TourneyTypes.SitAndGo, ids.SitAndGo },
                { TourneyTypes.Live, ids.Live },
                { TourneyTypes.Windfall, ids.Windfall }
            })
        {
        }
    }
}
