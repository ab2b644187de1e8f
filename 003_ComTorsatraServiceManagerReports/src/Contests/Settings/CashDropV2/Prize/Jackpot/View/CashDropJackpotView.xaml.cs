/*
 * Code-behind for the jackpot prize view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Jackpot.View
{
/// <summary>
/// Interaction logic for CashDropJackpotView.xaml
/// </summary>
partial class CashDropJackpotView : UserControl
{
    public CashDropJackpotView()
    {
        InitializeComponent();
    }
}
}
