using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TournamentState
{
    /// <summary>
    /// What a canceled tournament left: its fees and pools, the rules its prizes may be distributed
    /// by, whether the prize zone was reached, and a memo describing it.
    /// </summary>
    internal class CanceledTournamentState
    {
        public CanceledTournamentState(BLBaseGUID tournamentId)
        {
            TournamentId = tournamentId;
        }

        public BLBaseGUID TournamentId { get; }

        public string Caption { get; set; }

        public BLTextSources MemoText { get; set; }

        /// <summary>
        /// Null when the server sent no list.
        /// </summary>
        public IReadOnlyList<PrizesDistributionRule> AllowedDistributionRules { get; set; }

        public int LostStackEntries { get; set; }

        public PayoutStructureType PayoutStructureType { get; set; }

        public decimal PlayersHouseFee { get; set; }

        public decimal PlayersJpFee { get; set; }

        public decimal PlayersBountyJpFee { get; set; }

        public decimal PlayersKoFee { get; set; }

        public bool PrizeZoneIsReached { get; set; }

        public decimal RemainingKoPool { get; set; }

        public decimal RemainingOverlay { get; set; }

        public decimal TotalBountyJpFee { get; set; }

        public BLBaseGUID TourneyType { get; set; }

        public BLBaseGUID WalletType { get; set; }

        public BLBaseGUID PocketId { get; set; }

        /// <summary>
        /// Whether the tournament is shown in the lobby; null when not known.
        /// </summary>
        public bool? Visibility { get; set; }
    }
}
