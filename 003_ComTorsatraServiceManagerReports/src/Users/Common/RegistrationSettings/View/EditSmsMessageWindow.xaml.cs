/*
 * Code-behind for the window that edits an SMS message; the view model is handed to the base
 * window, then the XAML loads.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// The window of the EditSmsMessageViewModel.
/// </summary>
internal partial class EditSmsMessageWindow : BaseWindow {
    public EditSmsMessageWindow(EditSmsMessageViewModel viewModel) : base(viewModel) {
        InitializeComponent();
    }
}
