/*
 * Hosts the multipliers editor: it passes its view model to the BaseWindow constructor, then loads
 * its XAML layout.
 */
using Com.Torsatra.ServiceManager.UIComponents.WPF;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Multipliers.View
{
    internal partial class PointsMultipliersWindow : BaseWindow
    {
        public PointsMultipliersWindow(PointsMultipliersViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
