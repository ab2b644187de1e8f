/*
 * Turns prize-distribution arguments into their transport form for the given server, with the same
 * rule, tournament and config mapping as the rule-parameter arguments, plus the hiding delay and
 * the lobby flag.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.Transport
{
	#region Transport converter

	internal static class DistributePrizesArgsTransportConverter
	{
		#region Public operations

		public static TCanceledTournamentDistributePrizesArgs CreateTransport(this DistributePrizesArgs args, IServer server)
		{
			var converter = new PrizesDistributionRuleEnumConverter(SessionDataCache.Instance[server].Constants.PrizesDistributionRules);

			return new TCanceledTournamentDistributePrizesArgs
			{
				distributionRule = TLConverter.PrepareGuid(converter.CreateId(args.Rule)),
				tournamentGuid = TLConverter.PrepareGuid(args.TournamentId),
				config = RuleConfigTransportConverter.CreateTransport(args.Config),
				minutesBeforeHiding = args.MinutesBeforeHiding,
				showTournamentInLobby = args.ShowTournamentInLobby
			};
		}

		#endregion // Public operations
	}

	#endregion // Transport converter
}
