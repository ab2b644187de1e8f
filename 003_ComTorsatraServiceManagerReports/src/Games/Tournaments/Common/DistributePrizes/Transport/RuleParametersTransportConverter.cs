/*
 * Wraps the memo text of transport rule parameters, resolved for the given server, into a
 * RuleParameters object built once in the constructor.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.Transport
{
	#region Transport converter

	internal class RuleParametersTransportConverter
	{
		#region Constructor

		public RuleParametersTransportConverter(TPrizeDistributionRuleParameters transport, IServer server)
		{
			// Only the memo text is read from the transport; nothing else reaches RuleParameters.
			var memoText = new BLTextSources(transport.memoText, server);
			Parameters = new RuleParameters(memoText);
		}

		#endregion // Constructor

		#region Public properties

		public RuleParameters Parameters
		{ get; }

		#endregion // Public properties
	}

	#endregion // Transport converter
}
