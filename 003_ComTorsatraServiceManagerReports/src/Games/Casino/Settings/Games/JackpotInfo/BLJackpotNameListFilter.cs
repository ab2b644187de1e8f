/*
 * Collects the criteria for a jackpot name list query and packs them into a transport filter in
 * one call. The id and each array go through TLConverter, while the cash-wallet flag is copied as
 * is.
 */
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;

using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

using static System.Linq.Queryable;
using static System.Linq.Enumerable;  
 

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
    internal class BLJackpotNameListFilter
    {
        public BLBaseGUID[] Statuses { get; set; }
        public BLBaseGUID[] JackpotTypes { get; set; }
        public BLBaseGUID[] BBJGameTypes { get; set; }
        public BLBaseGUID Id { get; set; }
        /// <summary>
        /// Null leaves the cash-wallet criterion unset in the transport; true and false are passed
        /// straight through.
        /// </summary>
        public bool? CashWallet { get; set; }  

        public TJackpotNameListFilter CreateTransport()
        {
            return new TJackpotNameListFilter
            {
                guid = TLConverter.PrepareGuid(Id),
                cashWallet = CashWallet,           
                bbjGameTypes = TLConverter.PrepareGUIDArray(BBJGameTypes),
                jackpotTypes = TLConverter.PrepareGUIDArray(JackpotTypes),
                statuses = TLConverter.PrepareGUIDArray(Statuses)
            };
        }
    }
}
