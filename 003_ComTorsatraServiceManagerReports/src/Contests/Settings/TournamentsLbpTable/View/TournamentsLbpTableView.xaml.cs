/*
 * Code-behind for the tournament LBP-table settings view; the constructor only loads its XAML
 * layout.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View;

/// <summary>
///     Interaction logic for TournamentsLbpTableView.xaml
/// </summary>
public partial class TournamentsLbpTableView : UserControl
{
    public TournamentsLbpTableView()
    {
        InitializeComponent();
    }
}
