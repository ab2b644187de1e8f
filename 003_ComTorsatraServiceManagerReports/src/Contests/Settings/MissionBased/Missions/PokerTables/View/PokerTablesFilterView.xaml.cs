/*
 * Code-behind for the poker table filter control. Its constructor only loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTables.View;

/// <summary>
///     Interaction logic for PokerTablesFilterView.xaml
/// </summary>
public partial class PokerTablesFilterView : UserControl {
    public PokerTablesFilterView() {
        InitializeComponent();
    }
}
