namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags
{
    /// <summary>
    /// A tag with the icon the clients show beside it.
    /// </summary>
    internal class BLTagAppearanceWithIcon
    {
        public BLTagAppearanceWithIcon(TagType type)
        {
            Type = type;
        }

        public TagType Type { get; }

        public string Tag { get; set; }

        /// <summary>
        /// The icon's bytes; null for none.
        /// </summary>
        public byte[] IconData { get; set; }
    }
}
