/*
 * Links each cash drop prize type to the server identifier taken from CashDropPrizeTypeIds,
 * covering all six declared types, including the by-stakes variants. The mapping is handed to
 * GuidEnumConverter, which performs the conversions between the enum and those identifiers.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize
{
    internal class CashDropPrizeTypeEnumConverter : GuidEnumConverter<CashDropPrizeType>
    {
        public CashDropPrizeTypeEnumConverter(CashDropPrizeTypeIds prizeTypes) : base(new Dictionary<CashDropPrizeType, BLBaseGUID>
        {
            [CashDropPrizeType.Bonuses] = prizeTypes.Bonuses,
            [CashDropPrizeType.BonusesDifferByStakes] = prizeTypes.BonusesDifferByStakes,
            [CashDropPrizeType.Jackpot] = prizeTypes.Jackpot,
            [CashDropPrizeType.JackpotDifferByStakes] = prizeTypes.JackpotDifferByStakes,
            [CashDropPrizeType.PrizePool] = prizeTypes.PrizePool,
            [CashDropPrizeType.PrizePoolDifferByStakes] = prizeTypes.PrizePoolDifferByStakes,
        })
        {
        }
    }
}
