/*
 * Code-behind for the kick-players details control. Its constructor only loads the XAML content
 * through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.KickPlayers.View;

/// <summary>
///     Interaction logic for KickPlayersMissionDetailsView.xaml
/// </summary>
public partial class KickPlayersMissionDetailsView : UserControl {
    public KickPlayersMissionDetailsView() {
        InitializeComponent();
    }
}
