/*
 * Code-behind for the bounty jackpot user control; the constructor only loads its XAML.
 */
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.Reports.Common.GUI;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Casino.Settings.Games.JackpotInfo.Bounty.View;

public partial class BountyJackpotView : UserControl
{
    public BountyJackpotView()
    {
        InitializeComponent();
    }
}
