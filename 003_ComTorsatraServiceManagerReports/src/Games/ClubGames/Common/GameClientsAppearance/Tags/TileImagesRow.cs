using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags
{
    /// <summary>
    /// The images of the windfall tiles of one tag in the desktop and in the mobile client.
    /// </summary>
    internal class TileImagesRow
    {
        public TileImagesRow(string tag)
        {
            Tag = tag;
        }

        public string Tag { get; set; }

        public byte[] DesktopIconData { get; set; }

        public byte[] MobileIconData { get; set; }

        /// <summary>
        /// One entry per client type that has an image.
        /// </summary>
        public IEnumerable<TTileImageAppearance> PrepareTags(BLGameClientAppearanceTypes clientTypes)
        {
            if (DesktopIconData != null)
            {
                yield return new TTileImageAppearance { tag = Tag, clientType = clientTypes.DesktopClient.PrepareGuid(), image = IconTransport.Prepare(DesktopIconData) };
            }

            if (MobileIconData != null)
            {
                yield return new TTileImageAppearance { tag = Tag, clientType = clientTypes.MobileClient.PrepareGuid(), image = IconTransport.Prepare(MobileIconData) };
            }
        }
    }
}
