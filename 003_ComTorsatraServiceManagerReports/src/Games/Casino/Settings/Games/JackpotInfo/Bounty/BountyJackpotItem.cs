using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.DictionaryService;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	/// <summary>
	/// Bounty jackpot settings.
	/// </summary>
	public class BountyJackpotItem : BLEntityItem {
		/// <summary>
		/// Built from transport data; only the buy-in flag is read here, the rest goes to the base.
		/// </summary>
		protected BountyJackpotItem(TBountyJackpotItem transport, IServer server) : base(transport, server) {
			// No setter, so the flag can't change once the item exists.
			IsPrizesByBuyIn = transport.prizesByBuyIn;
		}

		/// <summary>
		/// Creates the instance.
		/// </summary>
		/// <param name="id">The bounty Id.</param>
		/// <param name="name">The jackpot name.</param>
		/// <param name="isPrizesByBuyIn">Indicates whether the prize should be calculated by the prize buy-in.</param>
		public BountyJackpotItem(BLBaseGUID id, string name, bool isPrizesByBuyIn) : base(id, name) =>
			IsPrizesByBuyIn = isPrizesByBuyIn;

		/// <summary>
		/// Tells whether the prize should be calculated by the prize buy-in.
		/// </summary>
		public bool IsPrizesByBuyIn { get; }
	}
}
