/*
 * Edits a mission about playing hands: it holds a hands count and six condition flags, loads them
 * from a mission in SetMission, writes them back in SaveMission, and builds a new mission from
 * HandsNumber in CreateMission. Some setters keep the flags consistent. Clearing
 * PlaceBetOrPostBlinds clears PlayerMustPlaceBetOnAllStreets, and clearing PlayerWin clears
 * HandsMustBeWinInRow. Setting HandsMustBeWinInRow forces SingleSession on. PlayerWin also drives
 * the shared filter hint.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.Helpers;
using Com.Torsatra.ServiceManager.Reports.Properties;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.PlayHands.View;

internal class PlayHandsMissionViewModel : PokerTablesMissionDetailsViewModel<PlayHandsMission> {
    private int handsNumber;
    private bool singleSession;
    private bool placeBetOrPostBlinds;
    private bool playerWin;
    private bool playerMustPlaceBetOnAllStreets;
    private bool handsMustBeWinInRow;
    private bool playerMustShowdown;

    public PlayHandsMissionViewModel( PokerTablesFilterViewModel pokerTablesFilterViewModel ) : base( pokerTablesFilterViewModel ) { }

    public int HandsNumber { get => handsNumber; set => SetPropertyValue( ref handsNumber, value ); }

    public bool SingleSession { get => singleSession; set => SetPropertyValue( ref singleSession, value ); }

    public bool PlaceBetOrPostBlinds {
        get => placeBetOrPostBlinds;
        set {
            // The cascade runs only when SetPropertyValue returns true, so assigning false while
            // already false leaves the dependent flag untouched.
            if (SetPropertyValue( ref placeBetOrPostBlinds, value ) && !value) {
                PlayerMustPlaceBetOnAllStreets = false;
            }
        }
    }

    public bool PlayerWin {
        get => playerWin;
        set {
            if (SetPropertyValue( ref playerWin, value )) {
                if (!value) {
                    HandsMustBeWinInRow = false;
                }

                // The filter hint follows PlayerWin, but only on a change, so it is not refreshed
                // when the same value is assigned again.
                SetHintVisibility( value );
            }
        }
    }

    public bool HandsMustBeWinInRow {
        get => handsMustBeWinInRow;
        set {
            if (SetPropertyValue( ref handsMustBeWinInRow, value )) {
                // Only turning the flag on forces SingleSession on. Turning it off leaves
                // SingleSession as it was.
                if (value) {
                    SingleSession = true;
                }
            }
        }
    }

    public bool PlayerMustPlaceBetOnAllStreets {
        get => playerMustPlaceBetOnAllStreets;
        set => SetPropertyValue( ref playerMustPlaceBetOnAllStreets, value );
    }

    public bool PlayerMustShowdown { get => playerMustShowdown; set => SetPropertyValue( ref playerMustShowdown, value ); }

    public override WebDocPage WebDocPage => WebDocPages.DOCS_URL_CONTESTS_MB_PLAY_HANDS_START;

    protected override PlayHandsMission CreateMission( IReadOnlyList<MissionName> names ) {
        return new PlayHandsMission( names, HandsNumber );
    }

    /// <summary>
    /// The order matters because setters cascade. HandsMustBeWinInRow is set after SingleSession,
    /// so a mission with InSingleEvent false and HandsMustBeWinInRow true loads with SingleSession
    /// true. PlayerMustPlaceBetOnAllStreets is set after PlaceBetOrPostBlinds, so it keeps the
    /// mission's value even when PlaceBetOrPostBlinds is false. PlayerWin comes last, and switching
    /// it from true to false clears HandsMustBeWinInRow after that flag has loaded.
    /// </summary>
    protected override void SetMission( PlayHandsMission mission ) {
        base.SetMission( mission );
        HandsNumber = mission.HandsNumber;
        SingleSession = mission.InSingleEvent;
        HandsMustBeWinInRow = mission.HandsMustBeWinInRow;
        PlaceBetOrPostBlinds = mission.PlayerMustPlaceBet;
        PlayerMustPlaceBetOnAllStreets = mission.PlayerMustPlaceBetOnAllStreets;
        PlayerMustShowdown = mission.PlayerMustShowdown;
        PlayerWin = mission.PlayerMustWin;
    }

    protected override void SaveMission( PlayHandsMission mission ) {
        base.SaveMission( mission );
        mission.HandsNumber = HandsNumber;
        mission.InSingleEvent = SingleSession;
        mission.HandsMustBeWinInRow = HandsMustBeWinInRow;
        mission.PlayerMustPlaceBet = PlaceBetOrPostBlinds;
        mission.PlayerMustPlaceBetOnAllStreets = PlayerMustPlaceBetOnAllStreets;
        mission.PlayerMustShowdown = PlayerMustShowdown;
        mission.PlayerMustWin = PlayerWin;
    }

    protected override IEnumerable<ValidationError> ValidateProperty( string propertyName ) {
        // Only zero produces an error here. A negative count passes this check.
        if (propertyName == nameof(HandsNumber) && HandsNumber == 0) {
            yield return new ValidationError( Resources.VALUE_MUST_BE_POSITIVE, false );
        }
    }
}
