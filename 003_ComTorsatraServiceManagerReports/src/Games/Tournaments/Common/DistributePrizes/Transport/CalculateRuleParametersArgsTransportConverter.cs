/*
 * Turns rule-parameter calculation arguments into their transport form for the given server: the
 * rule enum becomes its id through the server's cached rule constants, the tournament id is
 * prepared as a GUID, and the config goes through RuleConfigTransportConverter.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.Transport
{
	#region Transport converter

	internal static class CalculateRuleParametersArgsTransportConverter
	{
		#region Public operations

		public static TCanceledTournamentCalculateRuleParametersArgs CreateTransport(this CalculateRuleParametersArgs args, IServer server)
		{
			var converter = new PrizesDistributionRuleEnumConverter(SessionDataCache.Instance[server].Constants.PrizesDistributionRules);

			return new TCanceledTournamentCalculateRuleParametersArgs
			{
				distributionRule = TLConverter.PrepareGuid(converter.CreateId(args.Rule)),
				tournamentGuid = TLConverter.PrepareGuid(args.TournamentId),
				config = RuleConfigTransportConverter.CreateTransport(args.Config)
			};
		}

		#endregion // Public operations
	}

	#endregion // Transport converter
}
