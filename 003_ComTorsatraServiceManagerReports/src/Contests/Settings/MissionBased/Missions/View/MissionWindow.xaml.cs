/*
 * A WPF window built on BaseWindow around a MissionViewModel, which goes to the base constructor
 * before the XAML is loaded.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.Missions.View
{
    internal partial class MissionWindow : BaseWindow
    {
        public MissionWindow(MissionViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
