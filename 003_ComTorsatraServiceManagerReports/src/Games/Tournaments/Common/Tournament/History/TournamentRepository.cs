using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History
{
    /// <summary>
    /// Finds the tournaments of a server and reads the server's tournament options.
    /// </summary>
    internal class TournamentRepository : BaseRepository
    {
        public TournamentRepository(IServer server)
            : base(server)
        {
        }

        /// <summary>
        /// One page of the tournaments that match the search; its objects are BLFoundTournament.
        /// </summary>
        public Task<AsyncCallEventArgs> FindTournament(BLFindTournamentsArgs args)
        {
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.FIND_TOURNAMENT, server, new object[] { args }, typeof(BLFoundTournament));
        }

        /// <summary>
        /// The tournaments with the ids; its objects are BLFoundTournament.
        /// </summary>
        public Task<AsyncCallEventArgs> FindTournamentByIds(List<BLBaseGUID> tournamentIds)
        {
            var ids = tournamentIds.Select(id => new TGuid { value = id.Value }).ToArray();
            return SimplifiedServiceCall.AsyncCallTask(MethodIdCM.FIND_TOURNAMENT_BY_IDS, server, new object[] { ids }, typeof(BLFoundTournament));
        }

        /// <summary>
        /// How many minutes a canceled tournament stays in the lobby unless told otherwise; 0 when
        /// the server did not answer.
        /// </summary>
        public async Task<int> GetShowCanceledTournamentsTimeout()
        {
            var result = await SimplifiedServiceCall.AsyncCallTask(MethodIdCM.GET_SHOW_CANCELED_TOURNAMENTS_TIMEOUT, server, (System.Type)null);
            var timeout = result.IsLoaded ? result.Objects.OfType<TShowCanceledTournamentsTimeout>().FirstOrDefault() : null;
            return timeout?.minutes ?? 0;
        }
    }
}
