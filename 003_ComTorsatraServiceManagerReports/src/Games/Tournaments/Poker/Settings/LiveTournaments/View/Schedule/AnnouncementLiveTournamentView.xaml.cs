/*
 * Code-behind for the announcement user control in a live tournament schedule; its constructor
 * only loads the XAML markup, and the file has no other logic.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View.Schedule {
	/// <summary>
	///     Interaction logic for AnnouncementLiveTournamentView.xaml
	/// </summary>
	public partial class AnnouncementLiveTournamentView : UserControl {
		public AnnouncementLiveTournamentView() {
			InitializeComponent();
		}
	}
}
