using System;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	/// <summary>
	/// A bounty jackpot.
	/// </summary>
	public class BountyJackpot : Jackpot {
		private BountyJackpotSettings bountySettings;

		/// <summary>
		/// Creates a new instance of the BountyJackpot.
		/// </summary>
		/// <param name="id">The jackpot Id.</param>
		/// <param name="generalSettings">The general jackpot settings.</param>
		/// <param name="bountySettings">The bounty jackpot settings.</param>
		public BountyJackpot(BLBaseGUID id, GeneralJackpotSettings generalSettings, BountyJackpotSettings bountySettings)
			: base(id) {
			// A null value throws NullReferenceException carrying the parameter name.
			GeneralSettings = generalSettings ?? throw new NullReferenceException(nameof(generalSettings));
			// Goes through the setter, so a null bountySettings throws as well.
			BountySettings = bountySettings;
		}

		/// <summary>
		/// Creates the instance with default id.
		/// </summary>
		/// <param name="generalSettings">The general jackpot settings.</param>
		/// <param name="settings">The bounty jackpot settings.</param>
		public BountyJackpot(GeneralJackpotSettings generalSettings, BountyJackpotSettings settings)
			: this(null, generalSettings, settings) {
		}

		/// <summary>
		/// Gets the general jackpot settings.
		/// </summary>
		public GeneralJackpotSettings GeneralSettings { get; }

		/// <summary>
		/// Gets the bounty jackpot settings.
		/// </summary>
		public BountyJackpotSettings BountySettings {
			get => bountySettings;
			// May be replaced after construction, unlike GeneralSettings, but never with null.
			set => bountySettings = value ?? throw new NullReferenceException();
		}
	}
}
