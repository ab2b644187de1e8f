using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.Settings.View
{
    // ReSharper disable once InconsistentNaming
    internal partial class SitNGoSettingWindow : ScreenHeightWindow
    {
        /// <summary>
        /// Passes the view model to the ScreenHeightWindow base, then loads the XAML.
        /// </summary>
        public SitNGoSettingWindow(BaseStiNGoSettingViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
