/*
 * Maps each JackpotType value to its server id, taken from a JackpotTypeIds instance, and hands
 * that map to the GuidEnumConverter base.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo
{
	public class JackpotTypeEnumConverter : GuidEnumConverter<JackpotType>
	{
		public JackpotTypeEnumConverter (JackpotTypeIds ids) : base (CreateEnumTypes(ids))
		{
		}

		/// <summary>
		/// Lists eight types. A value added to JackpotType has no id until an entry for it is added
		/// here.
		/// </summary>
		private static IReadOnlyDictionary<JackpotType, BLBaseGUID> CreateEnumTypes(JackpotTypeIds ids)
		{
			return new Dictionary<JackpotType, BLBaseGUID>
			{
				{ JackpotType.BadBeatJackpot, ids.BadBeatJackpot },
				{ JackpotType.CasinoJackpot, ids.CasinoJackpot },
				{ JackpotType.ContestJackpot, ids.ContestJackpot },
				{ JackpotType.ContestJackpotV2, ids.ContestJackpotV2 },
				{ JackpotType.GoldJackpot, ids.GoldJackpot },
				{ JackpotType.TournamentJackpot, ids.TournamentJackpot },
				{ JackpotType.WindfallJackpot, ids.WindfallJackpot },
				{ JackpotType.BountyJackpot, ids.BountyJackpot}
			};
		}
	}
}
