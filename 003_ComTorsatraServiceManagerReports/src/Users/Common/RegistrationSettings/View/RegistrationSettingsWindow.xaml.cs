/*
 * Code-behind for the registration settings window; the view model is handed to the base window,
 * then the XAML loads.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// The window of the RegistrationSettingsViewModel.
/// </summary>
internal partial class RegistrationSettingsWindow : BaseWindow {
    public RegistrationSettingsWindow(RegistrationSettingsViewModel viewModel) : base(viewModel) {
        InitializeComponent();
    }
}
