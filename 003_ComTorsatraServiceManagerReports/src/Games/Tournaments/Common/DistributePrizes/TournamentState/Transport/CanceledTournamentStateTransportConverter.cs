/*
 * Builds a canceled tournament state from its transport form once, in the constructor, and exposes
 * it through a read-only property. Create copies plain fields, converts GUID and decimal fields
 * through TLConverter, and resolves the payout structure type and the allowed distribution rules
 * against constants from the session data cache of the given server. The same server is used for
 * the memo text and for both lookups.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TournamentState.Transport
{
	#region Transport converter

	internal class CanceledTournamentStateTransportConverter
	{
		#region Constructor

		public CanceledTournamentStateTransportConverter(TCanceledTournamentState transport, IServer server)
		{
			// The state is built once here and the property has no setter, so a different
			// transport needs a new converter.
			TournamentState = Create(transport, server);
		}

		#endregion // Constructor

		#region Public properties

		public CanceledTournamentState TournamentState
		{ get; }

		#endregion // Public properties

		#region Private operations

		private static CanceledTournamentState Create(TCanceledTournamentState transport, IServer server)
		{
			// Looked up here only for the payout structure type; the rules list does its own
			// lookup in CreateRulesList.
			var payoutStructureTypes = SessionDataCache.Instance[server].Constants.PayoutStructureTypes;

			return new CanceledTournamentState(TLConverter.GetBaseGUID(transport.guid))
			{
				MemoText = new BLTextSources(transport.memoText, server),
				AllowedDistributionRules = CreateRulesList(transport.allowedDistributionRules, server),
				Caption = transport.caption,
				LostStackEntries = transport.lostStackEntries,
				PayoutStructureType = new PayoutStructureTypeEnumConverter(payoutStructureTypes).CreateEnum(TLConverter.GetBaseGUID(transport.payoutStructureType)),
				PlayersHouseFee = TLConverter.GetDecimal(transport.playersHouseFee),
				PlayersJpFee = TLConverter.GetDecimal(transport.playersJpFee),
				PlayersBountyJpFee = TLConverter.GetDecimal(transport.playersBountyJpFee),
				PlayersKoFee = TLConverter.GetDecimal(transport.playersKoFee),
				PrizeZoneIsReached = transport.prizeZoneIsReached,
				RemainingKoPool = TLConverter.GetDecimal(transport.remainingKoPool),
				RemainingOverlay = TLConverter.GetDecimal(transport.remainingOverlay),
				TotalBountyJpFee = TLConverter.GetDecimal(transport.totalBountyJpFee),
				TourneyType = TLConverter.GetBaseGUID(transport.tourneyType),
				WalletType = TLConverter.GetBaseGUID(transport.walletType),
				Visibility = transport.visibility,
				PocketId = TLConverter.GetBaseGUID(transport.pocket)
			};
		}

		private static System.Collections.Generic.IReadOnlyList<PrizesDistributionRule> CreateRulesList(TGuid[] ruleIds, IServer server)
		{
			// A missing rule array yields null rather than an empty list, so
			// AllowedDistributionRules can be null.
			if (ruleIds == null)
			{
				return null;
			}

			var converter = new PrizesDistributionRuleEnumConverter(SessionDataCache.Instance[server].Constants.PrizesDistributionRules);
			return converter.CreateEnumList(ruleIds);
		}
		#endregion // Private operations
	}

	#endregion // Transport converter
}
