/*
 * Loads payout structure items from a poker payout table repository, either by payout table ids or
 * by a preset list of payout structure types. The presets are cash types for regular tournaments,
 * cash plus ticket types for satellite series, and fixed cash for live tournaments. Every load
 * returns null instead of a list when the repository call did not load.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament
{
	internal abstract class BaseTournamentPayoutTableItemsService
	{
		/// <summary>
		/// Not assigned here, so a derived class must set it before any load method runs, or the
		/// call fails with a NullReferenceException.
		/// </summary>
		protected PokerPayoutTableRepository payoutTableRepository;

		private async Task<IReadOnlyList<BLPayoutStructureItem>> LoadPayoutTableItems(IReadOnlyList<PayoutStructureType> payoutStructures)
		{
			var getJob = payoutTableRepository.GetPayoutTableItemsByTypes(payoutStructures);

			return LoadPayoutTablesCompleted(await getJob);
		}

		private static IReadOnlyList<BLPayoutStructureItem> LoadPayoutTablesCompleted(ListCallResult<BLPayoutStructureItem> result)
		{
			// Null marks a failed call, as distinct from an empty list for a call that loaded no
			// items.
			if(!result.IsLoaded)
				return null;

			return result.Value;
		}

		public async Task<IReadOnlyList<BLPayoutStructureItem>> LoadPayoutTableItem(IReadOnlyList<BLBaseGUID> payoutTableIds)
		{
			var getJob = payoutTableRepository.GetPayoutTableItemsByIds(payoutTableIds);

			return LoadPayoutTablesCompleted(await getJob);
		}

		public Task<IReadOnlyList<BLPayoutStructureItem>> LoadTournamentPayoutTableItems()
		{
			var payoutStructures = new[]
			{
				PayoutStructureType.CashByPlace,
				PayoutStructureType.CashProportionalToChips
			};

			return this.LoadPayoutTableItems(payoutStructures);
		}

		public Task<IReadOnlyList<BLPayoutStructureItem>> LoadTournamentSatelliteSeriesPayoutTableItems()
		{
			var payoutStructures = new[]
			{
				PayoutStructureType.CashByPlace,
				PayoutStructureType.CashProportionalToChips,
				PayoutStructureType.TicketsByPrizePool,
				PayoutStructureType.TicketsForSurviving
			};

			return this.LoadPayoutTableItems(payoutStructures);
		}

		public Task<IReadOnlyList<BLPayoutStructureItem>> LoadLiveTournamentPayoutTableItems()
		{
			var payoutStructures = new[]
			{
				PayoutStructureType.FixedCash
			};

			return this.LoadPayoutTableItems(payoutStructures);
		}
	}
}
