/*
 * Tournament mission model holding a kickout count and a single-event flag. The constructor
 * assigns the count through the validating setter, so a zero count fails at construction and on
 * any later assignment alike.
 */
using System.Collections.Generic;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.Name;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers;

internal class KickPlayersMission : PokerTournamentsMission {
    private int kickouts;

    public KickPlayersMission( IReadOnlyList<MissionName> names, int kickouts ) : base( names ) {
        Kickouts = kickouts;
    }

    public override MissionType MissionType => Missions.MissionType.KickPlayers;

    public int Kickouts {
        get => kickouts;
        set {
            // Only zero is rejected, with a TorsatraException.
            if (value == 0)
                throw new TorsatraException( "Kickouts cant be zero" );
            kickouts = value;
        }
    }

    public bool InSingleEvent { get; set; }
}
