/*
 * Builds default bounty jackpot settings from their transport form as soon as it is constructed,
 * and exposes them through Value. The three size fields arrive as text, and any one that fails to
 * parse throws a TorsatraException, so no instance exists with a partial Value.
 */
using System.Drawing;

using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.Transport {
	public class DefaultSettingsTransportConverter {
		public DefaultSettingsTransportConverter( TDefaultBjpSettings transport, IServer server ) {
			if ( !TryParseSize( transport.iconSize, out Size iconSize ) ) {
				throw new TorsatraException( "TDefaultBjpSettings.iconLimits wrong format" );
			}

			if ( !TryParseSize( transport.smBannerPreviewIconCoordinates, out Size coordinates ) ) {
				throw new TorsatraException( "TDefaultBjpSettings.smBannerPreviewIconCoordinates wrong format" );
			}

			if ( !TryParseSize( transport.smBannerPreviewIconSize, out Size smBannerPreviewIconSize ) ) {
				throw new TorsatraException( "TDefaultBjpSettings.smBannerPreviewIconSize wrong format" );
			}

			Value = new DefaultBountyJackpotSettings(
				TLConverter.GetColor( transport.bannerColor ),
				iconSize,
				TransportConverter.Create( transport.icon ),
				TransportConverter.Create( transport.smBannerPreviewBase ),
				TransportConverter.Create( transport.smBannerPreviewColor ),
				coordinates, smBannerPreviewIconSize,
				TransportConverter.Create( transport.winnerFrame1 ),
				TransportConverter.Create( transport.winnerFrame2 )
			);
		}

		public DefaultBountyJackpotSettings Value { get; }

		private static bool TryParseSize( string text, out Size size ) {
			// Expects width and height split by a lowercase x: "64x32" gives 64 by 32, while
			// "64X32" or "64x32x1" fail and yield the default size.
			string[] values = text.Split( 'x' );

			if ( values.Length == 2 && int.TryParse( values[ 0 ], out int width ) && int.TryParse( values[ 1 ], out int height ) ) {
				size = new Size( width, height );
				return true;
			}

			// The out value must be set on every path; callers throw on false and never read it.
			size = default;
			return false;
		}
	}
}
