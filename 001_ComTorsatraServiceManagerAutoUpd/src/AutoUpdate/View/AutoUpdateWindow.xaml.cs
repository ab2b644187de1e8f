/*
 * Code-behind for the update window; it hands its AutoUpdateViewModel to BaseWindow and then loads
 * the XAML content.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.AutoUpdater.AutoUpdate.View
{
    public partial class AutoUpdateWindow : BaseWindow
    {
        public AutoUpdateWindow(AutoUpdateViewModel viewModel)
            : base(viewModel)
        {
            this.InitializeComponent();
        }
    }
}
