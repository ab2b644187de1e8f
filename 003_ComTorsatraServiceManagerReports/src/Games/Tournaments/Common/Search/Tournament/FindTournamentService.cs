/*
 * Runs a server-side tournament search for a text mask, limited to a fixed set of statuses,
 * tournament types and game names, and turns the matches into display rows. Both public
 * constructors chain to a private one that fills the session data and repository first, so their
 * bodies can already use sessionData to resolve game names. Find sends one repository request per
 * call, raises OnFound with the outcome and returns the same rows. The factory builds the usual
 * games configuration.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FindObjects.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.History;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.History.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Search.Tournament
{
	/// <summary>
	/// Find tournament usign server side processing
	/// </summary>
	internal class FindTournamentService : IFindSingleObjectService<FoundTournamentRow>
	{
		private readonly BLSessionData sessionData;
		private readonly TournamentRepository tournamentRepository;
		private readonly TournamentStatus[] tournamentStatuses;
		private readonly IReadOnlyList<BLBaseGUID> tourneyTypeIds;
		private readonly IReadOnlyList<string> gameNames;
		private readonly BLBaseGUID pocketId;

		/// <summary>
		/// Raised by each Find call with a success flag, the total record count and the rows, or
		/// with false, 0 and a null list when the search did not load, so handlers must accept
		/// null.
		/// </summary>
		public event Action<bool, int, IReadOnlyList<FoundTournamentRow>> OnFound;

		/// <param name="walletAttributes">Games or poker</param>
		public FindTournamentService(TournamentStatus[] tournamentStatuses, IReadOnlyList<BLBaseGUID> tourneyTypeIds, WalletAttributes walletAttributes, IServer server)
			: this(tournamentStatuses, tourneyTypeIds, server)
		{
			// Game names come from the keys of the wallet types that match walletAttributes, and
			// pocketId stays null with this constructor.
			var gamesService = new PokerChineseTournamentGamesService(server);
			var walletTypes = this.sessionData.GetWalletTypes(walletAttributes).Keys.ToList();
			this.gameNames = gamesService.GetGameNamesList(walletTypes);
		}

		public FindTournamentService(TournamentStatus[] tournamentStatuses, IReadOnlyList<BLBaseGUID> tourneyTypeIds, BLBaseGUID walletId, BLBaseGUID pocketId, IServer server)
            : this(tournamentStatuses, tourneyTypeIds, server)
        {
            var gamesService = new PokerChineseTournamentGamesService(server);
            // Here the game names come from the single given wallet, and the search is further
            // narrowed by pocketId.
            this.gameNames = gamesService.GetGameNamesList(new [] {walletId});
            this.pocketId = pocketId;
        }

        private FindTournamentService(TournamentStatus[] tournamentStatuses, IReadOnlyList<BLBaseGUID> tourneyTypeIds, IServer server)
		{
			this.tournamentStatuses = tournamentStatuses;
			this.tourneyTypeIds = tourneyTypeIds;

			this.sessionData = SessionDataCache.Instance[server];
			this.tournamentRepository = new TournamentRepository(server);

			this.ServerFormatProvider = this.sessionData.ServerFormatProvider;
		}

		public ServerFormatProvider ServerFormatProvider { get; }

		public async Task<FindObjects<FoundTournamentRow>> Find(string mask)
		{
			var args = new BLFindTournamentsArgs(
				tournamentTypeIds: tourneyTypeIds,
				mask: mask,
				tournamentStatuses,
				allTourneyStatuses: this.sessionData.Constants.TournamentStatuses,
                this.gameNames, 
                this.pocketId);
			
			var callResult = await this.tournamentRepository.FindTournament(args);

			if(callResult.IsLoaded)
			{
				// Every returned object is cast to BLFoundTournament, so a result of any other
				// type throws InvalidCastException when ToList runs.
				var result = callResult.Objects
					.Cast<BLFoundTournament>()
					.Select(tournament => new FoundTournamentRow(tournament))
					.ToList();

				// Listeners are notified before the caller receives the returned rows.
				this.OnFound?.Invoke(true, (int)callResult.TotalRecords, result);

				return new FindObjects<FoundTournamentRow>(result, (int)callResult.TotalRecords);
			}

			this.OnFound?.Invoke(false, 0, null);

			return new FindObjects<FoundTournamentRow>();
		}
	}

	/// <summary>
	/// Service factory only to simplify code
	/// </summary>
	internal class FindTournamentServiceFactory
	{
		private readonly IServer server;

		public FindTournamentServiceFactory(IServer server)
		{
			this.server = server;
		}

		public FindTournamentService Create()
		{
			var serverConstants = SessionDataCache.Instance[server].Constants;

			// These seven statuses are the status filter passed to every search made by the
			// created service.
			var statuses = new[]
			{
				TournamentStatus.Announced,
				TournamentStatus.Registering,
				TournamentStatus.Seating,
				TournamentStatus.LateRegistration,
				TournamentStatus.Running,
				TournamentStatus.Dealing,
				TournamentStatus.Paused
			};

			var types = serverConstants.TourneyTypes;
			// Regular, sit-and-go and live tournaments form the type filter, and games wallet
			// attributes select the game names.
			IReadOnlyList<BLBaseGUID> tourneyTypeIds = new[] { types.Regular, types.SitAndGo, types.Live };

			var service = new FindTournamentService(
				statuses,
				tourneyTypeIds,
				WalletAttributes.Games,
				server);

			return service;
		}
	}
}
