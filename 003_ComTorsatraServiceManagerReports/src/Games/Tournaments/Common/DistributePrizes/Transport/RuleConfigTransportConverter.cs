/*
 * Picks the transport converter for a rule config by its runtime type and returns that converter's
 * result.
 */
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.HalfEquallyHalfByChipsRule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.HalfEquallyHalfByChipsRule.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.LowestPrizeRestByChipsRule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.LowestPrizeRestByChipsRule.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TakePrizePoolToHouse;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TakePrizePoolToHouse.Transport;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.TicketToAllRule.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.Transport
{
	internal static class RuleConfigTransportConverter
	{
		/// <summary>
		/// Used by both the distribute and the calculate argument converters, so a new rule config
		/// needs a case here before it can be sent.
		/// </summary>
		public static TBasePrizeDistributionRuleConfig CreateTransport(RuleConfig config)
		{
			// Type patterns are tested in order; a subclass of one of these configs is matched by
			// the first case it fits.
			switch (config)
			{
				case HalfEquallyHalfByChipsConfig halfEquallyHalfByChips:
				{
					return HalfEquallyHalfByChipsConfigTransportConverter.CreateTransport(halfEquallyHalfByChips);
				}
				case LowestPrizeRestByChipsConfig lowestPrizeRestByChips:
				{
					return LowestPrizeRestByChipsConfigTransportConverter.CreateTransport(lowestPrizeRestByChips);
				}
				case TakePrizePoolToHouseConfig takePrizePoolToHouse:
				{
					return TakePrizePoolToHouseConfigTransportConverter.CreateTransport(takePrizePoolToHouse);
				}
				case TicketToAllConfig ticketToAll:
				{
					return TicketToAllConfigTransportConverter.CreateTransport(ticketToAll);
				}
			}

			// A null config or a config of any other type ends up here and gives a null transport
			// config, which the argument converters assign as is.
			return null;
		}
	}
}
