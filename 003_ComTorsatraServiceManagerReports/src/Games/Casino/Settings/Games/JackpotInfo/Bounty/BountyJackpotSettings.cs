/*
 * Holds the validated settings of a bounty jackpot, and builds a default set of them from server
 * data. The constructors that take prize lists chain through the private one, which checks the
 * chance, to the two-argument one, which fills in defaults. They then overwrite the fields for
 * their own mode. Prizes come either as buy-in multipliers or as percentages, and IsPrizesByBuyIn
 * tells which list is active while the other keeps a single placeholder prize. The factory asks
 * the repository for default appearance data and returns an empty result when nothing was loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Com.Torsatra.ServiceManager.CommManagers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	public class BountyJackpotSettings {
		public BountyJackpotSettings(
			BountyJackpotAppearance appearance,
			SessionContext context
		) {
			Appearance = appearance;
			// Default chance used when no chance is given; the private constructor replaces it
			// after checking the range.
			ChanceToWinJackpotPercent = 0.001m;
			PrizesByPercent = new List<BountyJackpotPrize> { new BountyJackpotPrize() };
			IsPrizesByBuyIn = true;
			PrizesByBuyIn = new List<BountyJackpotPrizeByBuyIn> { new BountyJackpotPrizeByBuyIn() };
			BuyinSettings = PayoutsByWalletRangesFactory.Create( context );
		}

		public BountyJackpotSettings(
			BountyJackpotAppearance appearance,
			decimal chanceToWinJackpotPercent,
			IReadOnlyList<BountyJackpotPrizeByBuyIn> prizesByBuyIn,
			SessionContext context
		) : this( appearance, chanceToWinJackpotPercent, context ) {

			if ( prizesByBuyIn is null || prizesByBuyIn.Count == 0 ) {
				throw new ArgumentException( "empty prizes collection" );
			}

			// Probabilities are percentages and must add up to exactly 100, compared as decimals:
			// 60 and 40 pass, while 60 and 39.9 throw.
			if ( prizesByBuyIn.Sum( prize => prize.Probability ) != 100 ) {
				throw new ArgumentException( "sum of prizes probabilities not equal to 100" );
			}

			IsPrizesByBuyIn = true;
			PrizesByPercent = new List<BountyJackpotPrize> { new BountyJackpotPrize() };
			// Sorted by multiplier, highest first, and equal multipliers by lower probability
			// first: multipliers 2, 5, 5 with probabilities 10, 30, 60 become 5/30, 5/60, 2/10.
			PrizesByBuyIn = prizesByBuyIn
				.OrderByDescending( prize => prize.Multiplier )
				.ThenBy( prize => prize.Probability )
				.ToList();
			BuyinSettings = PayoutsByWalletRangesFactory.Create( context );
		}

		public BountyJackpotSettings(
			BountyJackpotAppearance appearance,
			decimal chanceToWinJackpotPercent,
			bool differPayoutsByBuyIn,
			WalletRangedValues buyinSettings,
			IReadOnlyList<BountyJackpotPrize> prizesByPercent,
			SessionContext context
		) : this( appearance, chanceToWinJackpotPercent, context ) {

			if ( prizesByPercent is null || prizesByPercent.Count == 0 ) {
				throw new ArgumentException( "empty prizes collection" );
			}

			if ( prizesByPercent.Sum( prize => prize.Probability ) != 100 ) {
				throw new ArgumentException( "sum of prizes probabilities not equal to 100" );
			}

			IsPrizesByBuyIn = false;
			DifferPayoutsByBuyIn = differPayoutsByBuyIn;
			// Highest prize percentage first; ties keep their input order because
			// OrderByDescending is a stable sort.
			PrizesByPercent = prizesByPercent.OrderByDescending( prize => prize.PrizePercent ).ToList();
			// Here a null buyinSettings throws, while the buy-in constructor builds its own from
			// the context.
			BuyinSettings = buyinSettings ?? throw new ArgumentNullException( nameof(buyinSettings) );
		}

		private BountyJackpotSettings(
			BountyJackpotAppearance appearance,
			decimal chanceToWinJackpotPercent,
			SessionContext context
		) : this( appearance, context ) {
			// The accepted range is greater than 0 and at most 100.
			if ( chanceToWinJackpotPercent <= 0 || chanceToWinJackpotPercent > 100 ) {
				throw new ArgumentException( "must be positive and less than or equal to 100" );
			}

			ChanceToWinJackpotPercent = chanceToWinJackpotPercent;
		}

		public BountyJackpotAppearance Appearance { get; }

		public decimal ChanceToWinJackpotPercent { get; }

		public IReadOnlyList<BountyJackpotPrize> PrizesByPercent { get; }

		public bool IsPrizesByBuyIn { get; }

		public IReadOnlyList<BountyJackpotPrizeByBuyIn> PrizesByBuyIn { get; }
		
		public bool DifferPayoutsByBuyIn { get; }

		public WalletRangedValues BuyinSettings { get; }
	}

	internal class BountyJackpotSettingsFactory {
		private readonly JackpotRepository repository;
		private readonly SessionContext context;

		public BountyJackpotSettingsFactory(
			JackpotRepository repository,
			SessionContext context
		) {
			this.repository = repository;
			this.context   = context;
		}

		public async Task<CallResult<BountyJackpotSettings>> Create() {
			CallResult<DefaultBountyJackpotSettings> result = await repository.GetDefaultBountyJackpotSettings();

			// When nothing was loaded there are no defaults to build an appearance from, so an
			// empty result is passed up instead of settings.
			if ( !result.IsLoaded ) {
				return CallResult<BountyJackpotSettings>.Empty;
			}

			BountyJackpotSettings settings = new(
				new BountyJackpotAppearance( result.Value ),
				context
			);
			return new CallResult<BountyJackpotSettings>(settings);
		}
	}
}
