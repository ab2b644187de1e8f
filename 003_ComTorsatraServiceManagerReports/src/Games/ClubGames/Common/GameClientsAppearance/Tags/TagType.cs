namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Common.GameClientsAppearance.Tags
{
    /// <summary>
    /// What a tag of the game clients' appearance names: a custom tag of tables, a table attribute
    /// or a tournament attribute.
    /// </summary>
    public enum TagType
    {
        CustomTag,
        TableAttribute,
        TournamentAttribute
    }
}
