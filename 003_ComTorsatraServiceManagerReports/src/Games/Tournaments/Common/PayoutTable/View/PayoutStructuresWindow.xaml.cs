/*
 * Window hosting the payout structures editor. It passes the view model to BaseWindow, then loads
 * its XAML.
 */
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.View
{
    /// <summary>
    /// Interaction logic for PayoutStructuresWindow.xaml
    /// </summary>
    internal partial class PayoutStructuresWindow : BaseWindow
    {
        public PayoutStructuresWindow(PayoutStructuresViewModel payoutStructuresViewModel)
            : base(payoutStructuresViewModel)
        {
			InitializeComponent();
        }
    }
}
