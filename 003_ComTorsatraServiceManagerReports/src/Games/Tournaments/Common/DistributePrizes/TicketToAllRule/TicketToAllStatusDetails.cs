using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule
{
    /// <summary>
    /// The prizes were given as tickets to all players: the tournament the tickets are for.
    /// </summary>
    internal class TicketToAllStatusDetails : CanceledTournamentStatusDetails
    {
        public TicketToAllStatusDetails()
            : base(PrizesDistributionRule.TicketToAll)
        {
        }

        public BLBaseGUID TournamentId { get; set; }

        public BLBaseGUID TournamentType { get; set; }
    }
}
