/*
 * Code-behind for the prize pool view; it only loads its markup.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.PrizePool.View
{
/// <summary>
/// Interaction logic for CashDropPrizePoolView.xaml
/// </summary>
partial class CashDropPrizePoolView : UserControl
{
    public CashDropPrizePoolView()
    {
        InitializeComponent();
    }
}
}
