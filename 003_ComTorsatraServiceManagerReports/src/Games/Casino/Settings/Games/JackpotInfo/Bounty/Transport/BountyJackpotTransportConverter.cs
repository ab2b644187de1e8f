/*
 * Turns a transport jackpot from the server into a BountyJackpot by combining its id, its general
 * settings and its one bounty settings entry, converted with the given defaults.
 */
using System.Linq;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.WalletTabs;
using Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Transport;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.Transport {
	internal class BountyJackpotTransportConverter {
		private readonly TJackpot          transport;
		private readonly SessionContext context;

		public BountyJackpotTransportConverter( TJackpot transport, IServer server ) {
			this.transport = transport;
			// The context is built once here and reused by every Create call.
			context    = new SessionContext( server );
		}

		public BountyJackpot Create( DefaultBountyJackpotSettings defaultSettings ) {
			BLBaseGUID id = TLConverterBase.GetBaseGUID( transport.guid );
			GeneralJackpotSettings    general = GeneralSettingsTransportConverter.CreateGeneralSettings( transport );
			// Cast throws if any settings entry is not bounty settings, and Single throws unless
			// there is exactly one.
			BountyJackpotSettings settings = transport.settings.Cast<TBountyJackpotSettings>().Single().Create( defaultSettings, context );
			return new BountyJackpot( id, general, settings );
		}
	}
}
