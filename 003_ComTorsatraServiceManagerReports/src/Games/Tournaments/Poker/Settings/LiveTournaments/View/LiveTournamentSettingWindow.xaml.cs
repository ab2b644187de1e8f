/*
 * Window for live tournament settings that passes its view model to the ScreenHeightWindow base
 * and then loads its XAML.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.LiveTournaments.View
{
    internal partial class LiveTournamentSettingWindow : ScreenHeightWindow
    {
        public LiveTournamentSettingWindow(LiveTournamentSettingViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
