using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.UacFilters
{
    /// <summary>
    /// The poker tables a contest counts, chosen among the server's table access rules.
    /// </summary>
    internal class TablesFilterViewModel : GamesFilterViewModel
    {
        public TablesFilterViewModel(AccessRuleSingleSelectionViewModel accessRulesViewModel)
            : base(accessRulesViewModel)
        {
        }

        /// <summary>
        /// Lists the bean's table rules; allowNoRule offers the empty choice (all tables) first.
        /// </summary>
        public void Init(ContestSettingBean bean, bool allowNoRule)
        {
            AccessRulesViewModel.AllowNullItem = allowNoRule;
            AccessRulesViewModel.SetData(bean.TablesAccessRules);
        }
    }
}
