/*
 * Code-behind for the jackpot editing window; the view model is handed to the base window before
 * the markup loads.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View
{
/// <summary>
/// Interaction logic for EditJackpotSettingsWindow.xaml
/// </summary>
partial class EditJackpotSettingsWindow : BaseWindow
{
    public EditJackpotSettingsWindow(EditJackpotSettingsViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }
}
}
