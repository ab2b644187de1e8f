/*
 * Converts transport status details of a canceled tournament into the matching business object.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.Transport
{
	#region Transport converter

	internal static class CanceledTournamentStatusDetailsTransportConverter
	{
		#region Public operations

		public static CanceledTournamentStatusDetails Create(this TBaseCanceledTournamentStatusDetails details, IServer server)
		{
			// Ticket-to-all details carry a tournament id and type but no rule, so they are
			// handled first and need no server lookup.
			if (details is TTicketToAllStatusDetails ticketToAll)
			{
				return new TicketToAllStatusDetails
				{
					TournamentId = TLConverter.GetBaseGUID(ticketToAll.tournamentId),
					TournamentType = TLConverter.GetBaseGUID(ticketToAll.tournamentType)
				};
			}

			// Any other details type is read only for its rule id, which is mapped to the enum
			// through the server's cached rule constants.
			var converter = new PrizesDistributionRuleEnumConverter(SessionDataCache.Instance[server].Constants.PrizesDistributionRules);
			return new CanceledTournamentStatusDetails(converter.CreateEnum(TLConverter.GetBaseGUID(details.prizeDistributionRule)));
		}

		#endregion // Public operations
	}

	#endregion // Transport converter
}
