/*
 * Abstract base for poker-table mission editors. It owns the shared table filter model, loads the
 * table access rules into it on Init, and copies the minimum-players flag, the raked flag and the
 * filter rule id between a mission and its properties. The rule id lives only in the filter's
 * selector and is reached through a private pass-through property. Subclasses call
 * SetHintVisibility to toggle the filter's hint.
 */
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;

internal abstract class PokerTablesMissionDetailsViewModel<TMission> : MissionDetailsViewModel<TMission> where TMission : PokerTablesMission {
    private bool minThreeActivePlayers;
    private bool mustBeRaked;

    protected PokerTablesMissionDetailsViewModel( PokerTablesFilterViewModel pokerTablesFilterViewModel ) {
        PokerTablesFilterViewModel = pokerTablesFilterViewModel;
    }

    /// <summary>
    /// Reads and writes the selector's SelectedKey, so the rule id is stored only in the filter
    /// model.
    /// </summary>
    private BLBaseGUID SelectedRuleId { get => PokerTablesFilterViewModel.SelectedRuleId; set => PokerTablesFilterViewModel.SelectedRuleId = value; }

    public PokerTablesFilterViewModel PokerTablesFilterViewModel { get; }

    public bool MinThreeActivePlayers { get => minThreeActivePlayers; set => SetPropertyValue( ref minThreeActivePlayers, value ); }

    public bool MustBeRaked { get => mustBeRaked; set => SetPropertyValue( ref mustBeRaked, value ); }

    protected void SetHintVisibility( bool hintVisibility ) {
        PokerTablesFilterViewModel.HintVisibility = hintVisibility;
    }

    public override void Init( MissionBasedContestBean bean ) {
        PokerTablesFilterViewModel.SetData( bean.TablesAccessRules );
    }

    public override void SetReadOnly( bool isReadonly ) {
        base.SetReadOnly( isReadonly );
        // The shared filter is switched along with the editor, keeping its rule selector in the
        // same read-only state.
        PokerTablesFilterViewModel.SetReadOnly( isReadonly );
    }

    protected override void SetMission( TMission mission ) {
        MinThreeActivePlayers = mission.MinThreeActivePlayers;
        MustBeRaked = mission.MustBeRaked;
        // The mission's rule id becomes the filter selector's key, which is what SaveMission later
        // reads back.
        SelectedRuleId = mission.TablesFilterRuleId;
    }

    protected override void SaveMission( TMission mission ) {
        mission.MinThreeActivePlayers = MinThreeActivePlayers;
        mission.MustBeRaked = MustBeRaked;
        mission.TablesFilterRuleId = SelectedRuleId;
    }
}
