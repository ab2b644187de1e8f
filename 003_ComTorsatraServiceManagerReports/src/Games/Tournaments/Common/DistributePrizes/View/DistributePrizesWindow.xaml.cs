/*
 * Hosts the distribute-prizes view model in a window.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.View
{
	#region Window

	internal partial class DistributePrizesWindow : BaseWindow
	{
		#region Constructor

		public DistributePrizesWindow(DistributePrizesViewModel viewModel)
			: base(viewModel)
		{
			// Builds the XAML-defined content after the base window receives the view model.
			InitializeComponent();
		}

		#endregion // Constructor
	}

	#endregion // Window
}
