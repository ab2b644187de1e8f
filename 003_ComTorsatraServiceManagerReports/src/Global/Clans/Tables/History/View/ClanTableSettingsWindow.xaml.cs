/*
 * Window code-behind that hands the view model to BaseWindow and loads the layout defined in XAML.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Clans.Tables.History.View;

internal partial class ClanTableSettingsWindow : BaseWindow
{
	public ClanTableSettingsWindow(ClanTableSettingsViewModel viewModel) : base(viewModel)
	{
		InitializeComponent();
	}
}
