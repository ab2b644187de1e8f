/*
 * Window hosting the bounty jackpot editor; one constructor passes a view model to BaseWindow, the
 * other takes none.
 */
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

internal partial class BountyJackpotWindow : BaseWindow
{
    public BountyJackpotWindow(BountyJackpotViewModel viewModel) : base(viewModel)
    {
        InitializeComponent();
    }

    public BountyJackpotWindow()
    {
        InitializeComponent();
    }
}
