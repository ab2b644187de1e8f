using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.ChinesePoker.Settings.Common
{
    /// <summary>
    /// What the Open Face Chinese poker game parameters of a settings screen offer: the scoring,
    /// fantasy and royalty ids, the names to choose from and whether scoring and royalties can be chosen.
    /// </summary>
    public class ChinesePokerGameParametersBean
    {
        public BLOfcScoringTypes ScoringTypes { get; set; }

        public BLOfcFantasyTypes FantasyTypes { get; set; }

        public BLOfcRoyaltyTypes RoyaltyTypes { get; set; }

        public IDictionary<BLBaseGUID, string> FantasyTypesDictionary { get; set; }

        public IDictionary<BLBaseGUID, string> RoyaltyTypesDictionary { get; set; }

        public bool ScoringAvailable { get; set; }

        public bool RoyaltiesAvailable { get; set; }
    }
}
