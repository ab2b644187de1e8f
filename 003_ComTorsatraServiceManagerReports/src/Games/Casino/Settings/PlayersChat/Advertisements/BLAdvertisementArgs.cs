using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.BizLogic.Interfaces;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.PlayersChat.Advertisements
{
    /// <summary>
    /// One advertisement of the list to save. Its images are sent only when they differ from
    /// those it was loaded with (a new advertisement sends its own), so unloaded images are kept.
    /// </summary>
    internal class BLAdvertisementArgs : ITransportable<TAdvertisement>
    {
        private readonly BLAdvertisementEditable item;
        private readonly BLAdvertisementEditable? originItem;

        public BLAdvertisementArgs(BLAdvertisementEditable item, BLAdvertisementEditable? originItem)
        {
            this.item = item;
            this.originItem = originItem;
        }

        public bool ImagesChanged => originItem == null
            || !Same(item.Image, originItem.Image)
            || !Same(item.PreviewImage, originItem.PreviewImage);

        public TAdvertisement CreateTransport()
        {
            var imagesChanged = ImagesChanged;
            return new TAdvertisement
            {
                guid = BLHelper.PrepareGuid(item.Guid),
                text = item.Text,
                url = item.Url,
                faces = item.Faces.ToArray(),
                enabled = item.Enabled,
                imagesChanged = imagesChanged,
                image = imagesChanged ? item.Image : null,
                previewImage = imagesChanged ? item.PreviewImage : null
            };
        }

        private static bool Same(byte[] first, byte[] second)
        {
            return first == null ? second == null : second != null && first.SequenceEqual(second);
        }
    }
}
