using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	/// <summary>
	/// The bounty jackpot prize by buy-in.
	/// </summary>
	public class BountyJackpotPrizeByBuyIn {
		/// <summary>
		/// Creates the instance with default values.
		/// </summary>
		public BountyJackpotPrizeByBuyIn() : this(0.001M, 0.00001M) {
		}

		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <param name="multiplier">The multiplier.</param>
		/// <param name="probability">The probability.</param>
		public BountyJackpotPrizeByBuyIn(decimal multiplier, decimal probability) {
			// Only needs to be positive; unlike a prize percent it has no upper limit.
			if (multiplier <= 0) {
				throw new ArgumentException("must be positive", nameof(multiplier));
			}
			// Same range as in BountyJackpotPrize: above 0, at most 100.
			if (probability <= 0 || probability > 100) {
				throw new ArgumentException("must be positive and less than or equal to 100", nameof(probability));
			}
			Multiplier = multiplier;
			Probability = probability;
		}

		/// <summary>
		/// Gets the multiplier.
		/// </summary>
		public decimal Multiplier { get; }

		/// <summary>
		/// Gets the probability.
		/// </summary>
		public decimal Probability { get; }
	}
}
