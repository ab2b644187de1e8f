/*
 * Loads tournaments for a known list of ids through the tournament repository and returns them as
 * BLFoundTournament items.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament;
using Com.Torsatra.ServiceManager.General;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament
{
	internal class FoundTournamentsService
	{
		private readonly TournamentRepository tournamentRepository;

		public FoundTournamentsService(IServer server)
		{
			tournamentRepository = new TournamentRepository(server);
		}

		public async Task<ListCallResult<BLFoundTournament>> GetFoundTournaments(IReadOnlyList<BLBaseGUID> tournamentIds)
		{
			// A null list throws ArgumentNullException and an empty one throws TorsatraException,
			// so the repository is only called with at least one id.
			if(tournamentIds == null)
				throw new ArgumentNullException(nameof(tournamentIds));

			if(!tournamentIds.Any())
				throw new TorsatraException("tournamentIds cant be empty");

			var callResult = await tournamentRepository.FindTournamentByIds(tournamentIds.ToList());

			// A failed load returns EmptyList rather than throwing.
			if(!callResult.IsLoaded)
				return ListCallResult<BLFoundTournament>.EmptyList;

			// Each object must be a BLFoundTournament, otherwise Cast throws during ToList.
			var items = callResult
				.Objects.Cast<BLFoundTournament>().ToList();
			return new ListCallResult<BLFoundTournament>(items);
		}
	}
}
