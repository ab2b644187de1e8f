using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Common.Ajustments
{
    /// <summary>
    /// The window of an adjustment screen.
    /// </summary>
    public partial class AdjustmentWindow : BaseWindow
    {
        internal AdjustmentWindow(BaseAdjustmentViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
