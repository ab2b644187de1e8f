/*
 * Code-behind for the play-tournaments mission details control; it only loads the XAML-defined
 * layout through InitializeComponent.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.PokerTournaments.PlayTournaments.View
{
    /// <summary>
    /// Interaction logic for PlayTournamentsMissionDetailsView.xaml
    /// </summary>
    public partial class PlayTournamentsMissionDetailsView : UserControl
    {
        public PlayTournamentsMissionDetailsView()
        {
            InitializeComponent();
        }
    }
}
