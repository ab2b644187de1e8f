using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Cancel
{
    /// <summary>
    /// How long canceled tournaments stay in the lobby.
    /// </summary>
    internal class CanceledTournamentTimeoutService
    {
        private readonly TournamentRepository tournamentRepository;

        public CanceledTournamentTimeoutService(TournamentRepository tournamentRepository)
        {
            this.tournamentRepository = tournamentRepository;
        }

        /// <summary>
        /// The server's timeout in minutes.
        /// </summary>
        public Task<int> GetShowCanceledTournamentsTimeout()
        {
            return tournamentRepository.GetShowCanceledTournamentsTimeout();
        }
    }
}
