/*
 * Hosts the poker timeout settings view model in a window: the base window receives the view
 * model, then the XAML markup is loaded.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.ClubGames.Poker.Settings.Timeouts
{
    internal partial class PokerTimeoutsSettingsWindow : BaseWindow
    {
        public PokerTimeoutsSettingsWindow(
            PokerTimeoutsSettingsViewModel viewModel
        )
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
