using Com.Torsatra.ServiceManager.General;
using System.Collections.Generic;
using System.Windows.Media;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	/// <summary>
	/// Appearance for the bounty jackpot prize.
	/// </summary>
	public class BountyJackpotAppearance {
		private readonly List<WinnerFrame> winners;

		private int minTier;

		/// <summary>
		/// Creates the instance with default appearance.
		/// </summary>
		/// <param name="defaultAppearance">The default bounty appearance.</param>
		public BountyJackpotAppearance(DefaultBountyJackpotSettings defaultAppearance) {
			Default = defaultAppearance;
			// Starts at 1, the lowest tier the setter accepts; HasMinTier stays false.
			MinTier = 1;
			BannerColor = defaultAppearance.BannerColor;
			// The default icon serves both as value and as fallback.
			Icon = new ImageWithDefault(defaultAppearance.Icon, defaultAppearance.Icon);
			StorageFile winnerFrame1 = defaultAppearance.WinnerFrame1;
			StorageFile winnerFrame2 = defaultAppearance.WinnerFrame2;
			// A default appearance always starts with exactly two winner frames, numbered 1 and 2.
			winners = new List<WinnerFrame> {
				new WinnerFrame(1, winnerFrame1, defaultAppearance),
				new WinnerFrame(2, winnerFrame2, defaultAppearance)
			};
		}

		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <param name="bannerColor">The banner color.</param>
		/// <param name="icon">The icon.</param>
		/// <param name="winners">The winner frames.</param>
		/// <param name="defaultAppearance">Default jackpot appearance.</param>
		public BountyJackpotAppearance(Color bannerColor, StorageFile icon, List<WinnerFrame> winners,
			DefaultBountyJackpotSettings defaultAppearance) {
			Default = defaultAppearance;
			MinTier = 1;
			BannerColor = bannerColor;
			Icon = new ImageWithDefault(icon, defaultAppearance.Icon);
			// The given list is stored, not copied, so SetWinners changes the caller's list as
			// well.
			this.winners = winners;
		}

		/// <summary>
		/// The default appearance settings.
		/// </summary>
		public DefaultBountyJackpotSettings Default { get; }

		/// <summary>
		/// Tells whether the appearance has minimum tier.
		/// </summary>
		public bool HasMinTier { get; set; }

		/// <summary>
		/// Gets or sets the appearance min tier.
		/// </summary>
		/// <exception cref="TorsatraException">If the value doesn't conform: 1 &lt;= minTier &lt;= 99.</exception>
		public int MinTier {
			get => minTier;
			set {
				// Inclusive range: 1 and 99 pass, 0 and 100 throw.
				if (value is < 1 or > 99) {
					throw new TorsatraException("Tier must be between 1 and 99");
				}
				minTier = value;
			}
		}

		/// <summary>
		/// Gets or sets the banner color.
		/// </summary>
		public Color BannerColor { get; set; }

		/// <summary>
		/// Gets the icon.
		/// </summary>
		public ImageWithDefault Icon { get; }

		/// <summary>
		/// Gets the winner frames.
		/// </summary>
		public IReadOnlyList<WinnerFrame> Winners => winners.AsReadOnly();

		/// <summary>
		/// Sets the given winner frames.
		/// </summary>
		/// <param name="winners">The winner frames.</param>
		public void SetWinners(IEnumerable<WinnerFrame> winners) {
			// Replaces every frame rather than merging with the current ones.
			this.winners.Clear();
			this.winners.AddRange(winners);
		}
	}
}
