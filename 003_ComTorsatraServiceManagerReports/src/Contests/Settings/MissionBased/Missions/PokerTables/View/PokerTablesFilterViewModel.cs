/*
 * Table filter model shared by poker-table mission editors. It wraps an access-rule
 * single-selection model and forwards to it the loaded rules, the selected rule key and the
 * read-only state. It also carries a hint visibility flag that mission editors switch on and off.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.Rules;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;

internal class PokerTablesFilterViewModel : BaseViewModel {
    private bool hintVisibility;

    public PokerTablesFilterViewModel( AccessRuleSingleSelectionViewModel accessRuleViewModel ) {
        AccessRuleViewModel = accessRuleViewModel;
    }

    public AccessRuleSingleSelectionViewModel AccessRuleViewModel { get; }

    /// <summary>
    /// Both this model and the wrapped selector receive the flag, so they stay in step.
    /// </summary>
    public void SetReadOnly( bool isReadonly ) {
        IsReadOnly = isReadonly;
        AccessRuleViewModel.IsReadOnly = isReadonly;
    }

    public BLBaseGUID SelectedRuleId { get => AccessRuleViewModel.SelectedKey; set => AccessRuleViewModel.SelectedKey = value; }

    public void SetData( IReadOnlyList<BLAccessRuleItem> accessRules ) {
        AccessRuleViewModel.SetData( accessRules );
    }

    public bool HintVisibility { get => hintVisibility; set => this.SetPropertyValue( ref hintVisibility, value ); }
}
