/*
 * Code-behind that hands the bad beat view model, for either create or edit, to the base window
 * before building the XAML content.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.BadBeat.View {
	/// <summary>
	/// Interaction logic for BadBeatJackpotWindow.xaml.
	/// </summary>
	public partial class BadBeatJackpotWindow : BaseWindow {
		public BadBeatJackpotWindow(BadBeatJackpotViewModel viewModel) : base(viewModel) {
			InitializeComponent();
		}
	}
}
