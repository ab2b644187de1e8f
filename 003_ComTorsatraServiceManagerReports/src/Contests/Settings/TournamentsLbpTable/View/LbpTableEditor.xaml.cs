/*
 * Code-behind for the LBP-table editor user control; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

/// <summary>
///     Interaction logic for LbpTableEditor.xaml
/// </summary>
internal partial class LbpTableEditor : UserControl
{
    public LbpTableEditor()
    {
        InitializeComponent();
    }
}
