/*
 * Code-behind for the start date-time user control; its constructor only loads the XAML-defined
 * content through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule
{
    /// <summary>
    /// Interaction logic for StartDateTimeLiveTournamentView.xaml
    /// </summary>
    public partial class StartDateTimeLiveTournamentView : UserControl
    {
        public StartDateTimeLiveTournamentView()
        {
            InitializeComponent();
        }
    }
}
