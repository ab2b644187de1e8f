/*
 * Code-behind for the reserve and timeout settings window. The constructor passes its view model
 * to the BaseWindow base and then loads the XAML markup.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.ReserveAndTimeoutSettings.View
{
    /// <summary>
    /// Interaction logic for ReserveAndTimeoutsSettingsWindow.xaml
    /// </summary>
    internal partial class ReserveAndTimeoutsSettingsWindow : BaseWindow
    {
        public ReserveAndTimeoutsSettingsWindow(ReserveAndTimeoutSettingsViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
