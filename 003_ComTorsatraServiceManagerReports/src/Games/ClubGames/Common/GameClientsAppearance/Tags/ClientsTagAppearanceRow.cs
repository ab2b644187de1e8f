using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.ServerConstants;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.FileStorage.Transport;
using Com.Torsatra.ServiceManager.TransportLayer;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags
{
    /// <summary>
    /// How one tag looks in the desktop and in the mobile client: text colour and background colour
    /// (HTML), font weight and icon.
    /// </summary>
    internal class ClientsTagAppearanceRow
    {
        public ClientsTagAppearanceRow(TagType type)
        {
            Type = type;
        }

        public TagType Type { get; }

        public string Tag { get; set; }

        public string DesktopColor { get; set; }

        public int DesktopWeight { get; set; }

        public string DesktopBackgroundColor { get; set; }

        public byte[] DesktopIconData { get; set; }

        public string MobileColor { get; set; }

        public int MobileWeight { get; set; }

        public string MobileBackgroundColor { get; set; }

        public byte[] MobileIconData { get; set; }

        /// <summary>
        /// Takes the desktop client's look from the entry; its icon is downloaded from the server.
        /// </summary>
        public void SetDesktopFormatting(TTagAppearanceWithIcon style, IServer server)
        {
            DesktopColor = style.color;
            DesktopWeight = style.weight;
            DesktopBackgroundColor = style.backgroundColor;
            DesktopIconData = FileStorageItemTransportConverter.Create(style.icon, server).Bytes;
        }

        public void SetMobileFormatting(TTagAppearanceWithIcon style, IServer server)
        {
            MobileColor = style.color;
            MobileWeight = style.weight;
            MobileBackgroundColor = style.backgroundColor;
            MobileIconData = FileStorageItemTransportConverter.Create(style.icon, server).Bytes;
        }

        /// <summary>
        /// The tag with its desktop icon.
        /// </summary>
        public BLTagAppearanceWithIcon GetDesktopTagAppearance()
        {
            return new BLTagAppearanceWithIcon(Type) { Tag = Tag, IconData = DesktopIconData };
        }

        /// <summary>
        /// One entry for the desktop and one for the mobile client.
        /// </summary>
        public IEnumerable<TTagAppearanceWithIcon> PrepareTags(BLGameClientAppearanceTypes clientTypes)
        {
            yield return new TTagAppearanceWithIcon
            {
                tag = Tag,
                clientType = clientTypes.DesktopClient.PrepareGuid(),
                color = DesktopColor,
                weight = DesktopWeight,
                backgroundColor = DesktopBackgroundColor,
                icon = IconTransport.Prepare(DesktopIconData)
            };
            yield return new TTagAppearanceWithIcon
            {
                tag = Tag,
                clientType = clientTypes.MobileClient.PrepareGuid(),
                color = MobileColor,
                weight = MobileWeight,
                backgroundColor = MobileBackgroundColor,
                icon = IconTransport.Prepare(MobileIconData)
            };
        }
    }

    /// <summary>
    /// The transport of an icon or image held as bytes.
    /// </summary>
    internal static class IconTransport
    {
        /// <summary>
        /// Null for no bytes; else a new stored file carrying the bytes.
        /// </summary>
        public static TFileStorageItem Prepare(byte[] bytes)
        {
            return bytes == null ? null : new FileStorageItem(bytes).ConvertToTransport();
        }
    }
}
