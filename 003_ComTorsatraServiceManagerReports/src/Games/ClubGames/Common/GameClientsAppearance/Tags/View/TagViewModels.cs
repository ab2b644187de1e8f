using System.Drawing;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags.View
{
    /// <summary>
    /// A row of the games filter's tags: the tag and its icon.
    /// </summary>
    internal class TagAppearanceWithIconViewModel : TagViewModel
    {
        public byte[] IconData { get; set; }
    }

    /// <summary>
    /// A row of the games list highlighting: the tag's colours, font weight and icon in the
    /// desktop and in the mobile client.
    /// </summary>
    internal class ClientsTagAppearanceRowViewModel : TagViewModel
    {
        public Color DesktopColor { get; set; }

        public int DesktopWeight { get; set; }

        public Color DesktopBackgroundColor { get; set; }

        public byte[] DesktopIconData { get; set; }

        public Color MobileColor { get; set; }

        public int MobileWeight { get; set; }

        public Color MobileBackgroundColor { get; set; }

        public byte[] MobileIconData { get; set; }
    }
}
