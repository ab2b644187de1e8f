using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.Lottery.View
{
    /// <summary>
    /// The parameters tab of a lottery contest; its data context is a LotteryViewModel.
    /// </summary>
    public partial class LotteryView : UserControl
    {
        public LotteryView()
        {
            InitializeComponent();
        }
    }
}
