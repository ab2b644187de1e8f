/*
 * Holds one bad beat jackpot as four read-only groups of settings: general, fee, requirements and
 * payout. One constructor builds fresh groups from a wallet id, a game type id, the
 * min-combination configs and a session context. The other takes groups that are already built,
 * plus an id that it passes to the base, and rejects any null group.
 */
using System;
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat
{
	public class BadBeatJackpot : Jackpot
	{
		/// <summary>
		/// Passes no id, so the parameterless base constructor runs. The fee structure starts from
		/// its default constructor, and the other groups are created from the arguments.
		/// </summary>
		public BadBeatJackpot (BLBaseGUID walletId, BLBaseGUID gameTypeId, IReadOnlyDictionary<BLBaseGUID, BadBeatMinCombinationConfig> minCombinationsConfig, SessionContext context)
		{
			GeneralSettings = new GeneralJackpotSettings (walletId, context);
			FeeStructure = new FeeStructure ();
			Requirements = new Requirements (gameTypeId, minCombinationsConfig, context);
			PayoutSettings = new PayoutSettings (context);
		}

		public BadBeatJackpot (
			BLBaseGUID id,
			GeneralJackpotSettings generalSettings,
			FeeStructure feeStructure,
			Requirements requirements,
			PayoutSettings payoutSettings)
			: base (id)
		{
			// All four groups are checked, so on this path none of the four getters can return
			// null.
			if (generalSettings == null)
				throw new ArgumentNullException (nameof(generalSettings));
			if (feeStructure == null)
				throw new ArgumentNullException (nameof(feeStructure));
			if (requirements == null)
				throw new ArgumentNullException (nameof(requirements));
			if (payoutSettings == null)
				throw new ArgumentNullException (nameof(payoutSettings));

			GeneralSettings = generalSettings;
			FeeStructure = feeStructure;
			Requirements = requirements;
			PayoutSettings = payoutSettings;
		}

		public GeneralJackpotSettings GeneralSettings{ get; }

		public FeeStructure FeeStructure{ get; }

		public Requirements Requirements{ get; }

		public PayoutSettings PayoutSettings{ get; }
	}
}
