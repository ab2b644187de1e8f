using System;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	/// <summary>
	/// The bounty jackpot prize.
	/// </summary>
	public class BountyJackpotPrize {
		/// <summary>
		/// Creates the instance with default values.
		/// </summary>
		public BountyJackpotPrize() : this(0.0001M, 0.00001M) {
		}

		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <param name="prizePercent">The prize percent.</param>
		/// <param name="probability">The probability.</param>
		public BountyJackpotPrize(decimal prizePercent, decimal probability) {
			// Both values must lie in (0, 100]: 100 passes, 0 and 100.01 throw. The defaults of
			// 0.0001 and 0.00001 lie within.
			if (prizePercent <= 0 || prizePercent > 100) {
				throw new ArgumentException("must be positive and less than or equal to 100", nameof(prizePercent));
			}
			if (probability <= 0 || probability > 100) {
				throw new ArgumentException("must be positive and less than or equal to 100", nameof(probability));
			}
			PrizePercent = prizePercent;
			Probability = probability;
		}

		/// <summary>
		/// Gets the prize percent.
		/// </summary>
		public decimal PrizePercent { get; }

		/// <summary>
		/// Gets the probability.
		/// </summary>
		public decimal Probability { get; }
	}
}
