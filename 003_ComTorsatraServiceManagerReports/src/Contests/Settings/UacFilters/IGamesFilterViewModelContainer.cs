namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters
{
    /// <summary>
    /// Contest parameters that count only the games of a rule; the editor stores the rule with the setting.
    /// </summary>
    internal interface IGamesFilterViewModelContainer
    {
        GamesFilterViewModel GamesFilterViewModel { get; }
    }
}
