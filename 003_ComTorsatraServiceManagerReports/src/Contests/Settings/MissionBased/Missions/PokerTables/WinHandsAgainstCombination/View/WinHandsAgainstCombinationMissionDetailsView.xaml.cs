/*
 * Code-behind for the win-hands-against-combination details control. Its constructor only loads
 * the XAML content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.WinHandsAgainstCombination.View;

/// <summary>
///     Interaction logic for WinHandsAgainstCombinationMissionDetailsView.xaml
/// </summary>
public partial class WinHandsAgainstCombinationMissionDetailsView : UserControl {
    public WinHandsAgainstCombinationMissionDetailsView() {
        InitializeComponent();
    }
}
