/*
 * Copies an advertisement's stored image transport into read-only values: its id, the full image
 * bytes and the preview bytes.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// The stored images of an advertisement.
    /// </summary>
    internal class BLAdvertisementImages
    {
        protected BLAdvertisementImages(TAdvertisementImages transport, IServer server)
        {
            Guid = transport.guid.GetBaseGUID();
            Image = transport.image;
            PreviewImage = transport.previewImage;
        }

        /// <summary>
        /// Nullable because the id comes from the transport's guid.
        /// </summary>
        public BLBaseGUID? Guid { get; }

        public byte[] Image { get; }

        public byte[] PreviewImage { get; }
    }
}
