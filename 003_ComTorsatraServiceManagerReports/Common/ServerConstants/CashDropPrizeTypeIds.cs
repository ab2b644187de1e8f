/*
 * Holds the ids of the six cash drop prize kinds, each paired with a variant that differs by
 * stakes. They are read once from transport and fixed afterwards.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Common.ServerConstants
{
    /// <summary>
    /// The ids of the cash drop V2 prize kinds.
    /// </summary>
    public class CashDropPrizeTypeIds
    {
        public CashDropPrizeTypeIds(TCashDropPrizeTypeIds transport)
        {
            // Each id, including each DifferByStakes variant, is read from its own field. A null
            // transport leaves all six null.
            Bonuses = transport?.bonuses.GetBaseGUID();
            BonusesDifferByStakes = transport?.bonusesDifferByStakes.GetBaseGUID();
            Jackpot = transport?.jackpot.GetBaseGUID();
            JackpotDifferByStakes = transport?.jackpotDifferByStakes.GetBaseGUID();
            PrizePool = transport?.prizePool.GetBaseGUID();
            PrizePoolDifferByStakes = transport?.prizePoolDifferByStakes.GetBaseGUID();
        }

        public BLBaseGUID Bonuses { get; }

        public BLBaseGUID BonusesDifferByStakes { get; }

        public BLBaseGUID Jackpot { get; }

        public BLBaseGUID JackpotDifferByStakes { get; }

        public BLBaseGUID PrizePool { get; }

        public BLBaseGUID PrizePoolDifferByStakes { get; }
    }
}
