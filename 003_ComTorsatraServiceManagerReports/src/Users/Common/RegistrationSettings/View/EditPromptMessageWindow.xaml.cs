/*
 * Code-behind for the window that edits a prompt message; the view model is handed to the base
 * window, then the XAML loads.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Users.Common.RegistrationSettings.View;

/// <summary>
/// The window of the EditPromptMessageViewModel.
/// </summary>
internal partial class EditPromptMessageWindow : BaseWindow {
    public EditPromptMessageWindow(EditPromptMessageViewModel viewModel) : base(viewModel) {
        InitializeComponent();
    }
}
