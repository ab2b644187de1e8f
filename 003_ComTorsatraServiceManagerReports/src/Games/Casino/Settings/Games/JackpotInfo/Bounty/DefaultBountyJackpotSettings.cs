/*
 * Immutable default appearance data for bounty jackpots, plus the image holders built on it. A
 * winner frame takes its fallback image from those defaults by tier, and ImageWithDefault lets an
 * image be replaced with new bytes or reset to that fallback.
 */
using System.Drawing;
using Color = System.Windows.Media.Color;
using Com.Torsatra.ServiceManager.BizLogic;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty {
	public class DefaultBountyJackpotSettings {
		public DefaultBountyJackpotSettings(
			Color bannerColor,
			Size iconSize,
			StorageFile icon,
			StorageFile smBannerPreviewBase, StorageFile smBannerPreviewColor,
			Size smBannerPreviewIconCoordinates, Size smBannerPreviewIconSize,
			StorageFile winnerFrame1, StorageFile winnerFrame2
		) {
			BannerColor                    = bannerColor;
			IconSize                       = iconSize;
			Icon                           = icon;
			SmBannerPreviewBase            = smBannerPreviewBase;
			SmBannerPreviewColor           = smBannerPreviewColor;
			SmBannerPreviewIconCoordinates = smBannerPreviewIconCoordinates;
			SmBannerPreviewIconSize        = smBannerPreviewIconSize;
			WinnerFrame1                   = winnerFrame1;
			WinnerFrame2                   = winnerFrame2;
			// Frame size is fixed at 408 by 408 here, whatever the server sends.
			WinnerFrameSize                = new Size( 408, 408 );
		}

		public Color BannerColor { get; }

		public Size IconSize { get; }

		public StorageFile Icon { get; }

		public StorageFile SmBannerPreviewBase { get; }

		public StorageFile SmBannerPreviewColor { get; }

		public Size SmBannerPreviewIconCoordinates { get; }

		public Size SmBannerPreviewIconSize { get; }

		public StorageFile WinnerFrame1 { get; }

		public StorageFile WinnerFrame2 { get; }

		public Size WinnerFrameSize { get; }
	}

	public class ImageWithDefault {
		private readonly StorageFile defaultImage;

		public ImageWithDefault( StorageFile image, StorageFile defaultImage ) {
			this.defaultImage = defaultImage;
			Value             = image;
		}

		public StorageFile Value { get; private set; }

		public byte[] Bytes => Value.Bytes;

		/// <summary>
		/// New bytes become a StorageFile built without an id argument, which the transport
		/// converter sends as raw bytes when the id converts to null.
		/// </summary>
		public void Set( byte[] bytes ) {
			Value = new StorageFile( bytes );
		}

		/// <summary>
		/// Goes back to the default given at construction, dropping any bytes set before.
		/// </summary>
		public void Reset() {
			Value = defaultImage;
		}
	}

	public class StorageFile : Entity {
		public StorageFile( byte[] bytes ) {
			Bytes = bytes;
		}

		public StorageFile( BLBaseGUID id, byte[] bytes ) : base( id ) {
			Bytes = bytes;
		}

		public byte[] Bytes { get; }
	}

	public class WinnerFrame {
		public WinnerFrame( int tier, StorageFile image, DefaultBountyJackpotSettings defaultSettings ) {
			Tier          = tier;
			// Tier 1 or lower falls back to the first default frame and higher tiers to the
			// second: tier 0 or 1 gets WinnerFrame1, while tier 2 or 5 gets WinnerFrame2.
			StorageFile defaultImage = tier > 1 ? defaultSettings.WinnerFrame2 : defaultSettings.WinnerFrame1;
			Image         = new ImageWithDefault( image, defaultImage );
			ImageSize     = defaultSettings.WinnerFrameSize;
		}

		public int Tier { get; set; }

		public ImageWithDefault Image { get; }

		public Size ImageSize { get; }
	}
}
