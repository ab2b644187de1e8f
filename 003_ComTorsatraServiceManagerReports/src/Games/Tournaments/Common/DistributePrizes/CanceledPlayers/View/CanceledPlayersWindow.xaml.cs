using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.DistributePrizes.CanceledPlayers.View
{
    /// <summary>
    /// The payouts a rule would make, shown beside the distribution window.
    /// </summary>
    internal partial class CanceledPlayersWindow : BaseWindow
    {
        public CanceledPlayersWindow(CanceledPlayersViewModel viewModel)
            : base(viewModel)
        {
            InitializeComponent();
        }
    }
}
