using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;
using Com.Torsatra.ServiceManager.UIComponents.WPF;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Global.Cashier.Settings.PaymentSystemSettings.FeesAndLimits
{
    /// <summary>
    /// Shows the rows of the view model passed in; it has no logic of its own.
    /// </summary>
    public partial class FeesFromPlayersWindow : BaseWindow
    {
        public FeesFromPlayersWindow(BaseViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
