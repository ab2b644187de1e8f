/*
 * Editor for win-hands-against-combination missions. It adds a CardsCombinationViewModel, which
 * holds the chosen combination and pocket cards, to the game-type and count handling of its base.
 * Game type changes go to that child with the new config, and read-only state is pushed to it as
 * well. On load the combination and pocket cards go into the child. On save they are copied back
 * into the mission.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.BizLogic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Common;
using Com.Torsatra.ServiceManager.Reports.Reports.Common.CardsCombination.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.SpecificCombination;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination.View;

internal class WinHandsAgainstCombinationMissionDetailsViewModel : PokerTablesCardsCombinationMissionDetailsViewModel<WinHandsAgainstCombinationMission> {
    public WinHandsAgainstCombinationMissionDetailsViewModel( CardsCombinationViewModel cardsCombinationViewModel,
        PokerTablesFilterViewModel pokerTablesFilterViewModel, BLSessionData sessionData ) : base( pokerTablesFilterViewModel, sessionData ) {
        CardsCombinationViewModel = cardsCombinationViewModel;
    }

    public CardsCombinationViewModel CardsCombinationViewModel { get; }

    /// <summary>
    /// The selected combination is stored only in the child model, and this property passes reads
    /// and writes straight through to it.
    /// </summary>
    private BLBaseGUID SelectedCombination { get => CardsCombinationViewModel.SelectedCombination; set => CardsCombinationViewModel.SelectedCombination = value; }

    public override WebDocPage WebDocPage => WebDocPages.DOCS_URL_CONTESTS_MB_WIN_HANDS_AGAINST_COMBINATION;

    protected override void GameTypeChanged( SclGameTypeConfig gameConfig ) {
        // The child receives both the GUID and its config, so its combination choices can follow
        // the selected game type.
        CardsCombinationViewModel.GameTypeChanged( SelectedGameType, gameConfig );
    }

    public override void SetReadOnly( bool isReadonly ) {
        base.SetReadOnly( isReadonly );
        CardsCombinationViewModel.IsReadOnly = isReadonly;
    }

    protected override WinHandsAgainstCombinationMission CreateMission( IReadOnlyList<MissionName> names ) {
        return new WinHandsAgainstCombinationMission( names, SelectedGameType, CombinationsNumber, SelectedCombination );
    }

    protected override void SetMission( WinHandsAgainstCombinationMission mission ) {
        // base.SetMission sets the game type first, which refreshes the child through
        // GameTypeChanged when the type differs. The child therefore reflects the mission's game
        // type before the combination is written.
        base.SetMission( mission );
        SelectedCombination = mission.Combination;
        CardsCombinationViewModel.SetData( mission.PocketCardsCombination );
    }

    protected override void SaveMission( WinHandsAgainstCombinationMission mission ) {
        base.SaveMission( mission );
        mission.Combination = SelectedCombination;
        // The child writes into the mission's existing PocketCardsCombination object rather than
        // assigning a new one.
        CardsCombinationViewModel.Save( mission.PocketCardsCombination );
    }
}
