using Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.Core.ViewModels;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Poker.Settings.Windfall.View
{
    /// <summary>
    /// The window of a poker windfall setting; it takes its view model loaded from the caller.
    /// </summary>
    internal partial class PokerWindfallSettingsWindow : ScreenHeightWindow
    {
        public PokerWindfallSettingsWindow(PokerWindfallSettingsViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
