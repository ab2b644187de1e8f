/*
 * Code-behind for the live tournament schedule user control; its constructor only loads the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule
{
    /// <summary>
    /// Interaction logic for LiveTournamentSettingScheduleView.xaml
    /// </summary>
    public partial class LiveTournamentSettingScheduleView : UserControl
    {
        public LiveTournamentSettingScheduleView()
        {
            InitializeComponent();
        }
    }
}
