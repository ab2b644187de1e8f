/*
 * Code-behind for the prize multiplier view; it only loads its markup.
 */
namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.Prize.Multipliers
{
using System.Windows.Controls;

/// <summary>
/// Interaction logic for PrizeMultiplierView.xaml
/// </summary>
public partial class PrizeMultiplierView : UserControl
{
    public PrizeMultiplierView()
    {
        InitializeComponent();
    }
}
}
