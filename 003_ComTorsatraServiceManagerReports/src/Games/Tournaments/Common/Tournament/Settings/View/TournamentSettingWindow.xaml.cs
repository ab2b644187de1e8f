using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    internal partial class TournamentSettingWindow : ScreenHeightWindow
    {
        /// <summary>
        /// Passes the view model to the ScreenHeightWindow base before loading the XAML.
        /// </summary>
        public TournamentSettingWindow(BaseStiNGoSettingViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
