using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes
{
    /// <summary>
    /// The rules the prizes of a canceled tournament can be distributed by.
    /// </summary>
    internal enum PrizesDistributionRule
    {
        HalfEquallyHalfByChips,

        LowestPrizeRestByChips,

        ReturnContributions,

        TakePrizePoolToHouse,

        TicketToAll
    }

    /// <summary>
    /// Maps each rule to the server's id of it and back.
    /// </summary>
    internal class PrizesDistributionRuleEnumConverter : GuidEnumConverter<PrizesDistributionRule>
    {
        public PrizesDistributionRuleEnumConverter(BLPrizesDistributionRules rules)
            : base(new Dictionary<PrizesDistributionRule, BLBaseGUID>
            {
                [PrizesDistributionRule.HalfEquallyHalfByChips] = rules.HalfEquallyHalfByChips,
                [PrizesDistributionRule.LowestPrizeRestByChips] = rules.LowestPrizeRestByChips,
                [PrizesDistributionRule.ReturnContributions] = rules.ReturnContributions,
                [PrizesDistributionRule.TakePrizePoolToHouse] = rules.TakePrizePoolToHouse,
                [PrizesDistributionRule.TicketToAll] = rules.TicketToAll
            })
        {
        }
    }
}
