/*
 * Abstract base for mission editors that need a game type and a combination count. Init takes the
 * game-type config from the bean, fills GameTypes with each type's name keyed by its GUID, and
 * selects Texas Hold'em from the session constants. Each change of SelectedGameType looks up that
 * type's config and hands it to the subclass's abstract GameTypeChanged. SetMission and
 * SaveMission extend the base copy with the game type and the count.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;

internal abstract class PokerTablesCardsCombinationMissionDetailsViewModel<TMission> : PokerTablesMissionDetailsViewModel<TMission>
    where TMission : PokerTablesCardsCombinationMission {
    private readonly BLSessionData sessionData;
    /// <summary>
    /// Assigned in Init. The lookup in GameTypeChanged needs it set, and the selected GUID must be
    /// a key in it, or the dictionary indexer throws KeyNotFoundException.
    /// </summary>
    private IReadOnlyDictionary<BLBaseGUID, SclGameTypeConfig> config;
    private ObservableCollection<GuidItemViewModel> gameTypes;
    private BLBaseGUID selectedGameType;

    private int combinationsNumber;

    protected PokerTablesCardsCombinationMissionDetailsViewModel( PokerTablesFilterViewModel pokerTablesFilterViewModel,
        BLSessionData sessionData ) : base( pokerTablesFilterViewModel ) {
        this.sessionData = sessionData;
    }

    public ObservableCollection<GuidItemViewModel> GameTypes { get => gameTypes; set => SetPropertyValue( ref gameTypes, value ); }

    public BLBaseGUID SelectedGameType {
        get => selectedGameType;
        set {
            // The subclass is notified only when the GUID actually changes, so reselecting the
            // current type does not rerun GameTypeChanged.
            if (SetPropertyValue( ref selectedGameType, value )) {
                GameTypeChanged();
            }
        }
    }

    public int CombinationsNumber { get => combinationsNumber; set => SetPropertyValue( ref combinationsNumber, value ); }

    private void GameTypeChanged() {
        SclGameTypeConfig gameConfig = config[SelectedGameType];
        GameTypeChanged( gameConfig );
    }

    protected abstract void GameTypeChanged( SclGameTypeConfig gameConfig );

    public override void Init( MissionBasedContestBean bean ) {
        base.Init( bean );

        config = bean.Config;

        IReadOnlyDictionary<BLBaseGUID, string> gameTypeNames = config.ToDictionary( item => item.Key, item => item.Value.GameTypeName );
        GameTypes = ComboUtils.GetGuidItemViewModels( gameTypeNames );

        // This must follow the assignment of config, because the setter looks the new type up in
        // it.
        SelectedGameType = sessionData.Constants.ClubGameTypes.TexasHoldem;

        // Editors built on this base always show the filter hint once initialized.
        SetHintVisibility( true );
    }

    protected override void SetMission( TMission mission ) {
        base.SetMission( mission );
        // Setting the game type here triggers the subclass hook, but only if it differs from the
        // current selection.
        SelectedGameType = mission.GameType;
        CombinationsNumber = mission.CombinationsNumber;
    }

    protected override void SaveMission( TMission mission ) {
        base.SaveMission( mission );
        mission.GameType = SelectedGameType;
        mission.CombinationsNumber = CombinationsNumber;
    }

    protected override IEnumerable<ValidationError> ValidateProperty( string propertyName ) {
        // Only zero is flagged. Negative counts produce no error from this check.
        if (propertyName == nameof(CombinationsNumber) && CombinationsNumber == 0) {
            yield return new ValidationError( Resources.VALUE_CANT_BE_EMPTY, false );
        }
    }
}
