using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters
{
    /// <summary>
    /// The games a contest counts, chosen by an access rule on the games (tables, tournaments).
    /// </summary>
    internal class GamesFilterViewModel : BaseViewModel
    {
        public GamesFilterViewModel(AccessRuleSingleSelectionViewModel accessRulesViewModel)
        {
            AccessRulesViewModel = accessRulesViewModel;
        }

        public AccessRuleSingleSelectionViewModel AccessRulesViewModel { get; }
    }
}
