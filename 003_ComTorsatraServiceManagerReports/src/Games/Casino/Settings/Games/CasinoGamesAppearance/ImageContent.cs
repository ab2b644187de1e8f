namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.CasinoGamesAppearance
{
    /// <summary>
    /// The image a game is shown with in the lobby, as a report column value.
    /// </summary>
    public class ImageContent
    {
        public ImageContent(byte[] image)
        {
            Image = image;
        }

        /// <summary>
        /// The image's file bytes; null for a game without an image.
        /// </summary>
        public byte[] Image { get; }
    }
}
