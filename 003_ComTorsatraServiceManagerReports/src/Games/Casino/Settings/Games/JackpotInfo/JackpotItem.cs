/*
 * Entity item for a jackpot that also reads the status and type identifiers from the transport
 * item. Both are converted once with GetGuid in the protected constructor and exposed read-only,
 * so instances come from derived types.
 */
using System;
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

using static System.Linq.Queryable;
using static System.Linq.Enumerable;  
 
namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    public class JackpotItem : BLEntityItem
    {
        protected JackpotItem(TJackpotItem jackpotItem, IServer server)
            : base(jackpotItem, server)
        {
            Status = GetGuid(jackpotItem.status);
            Type = GetGuid(jackpotItem.type);
        }

        public BLBaseGUID Status { get; }
        public BLBaseGUID Type { get; }
    }
}
