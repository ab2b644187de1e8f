using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters
{
    /// <summary>
    /// Contest parameters open only to the players of a rule; the editor stores the rule with the setting.
    /// </summary>
    internal interface IPlayersFilterViewModelContainer
    {
        AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }
    }
}
