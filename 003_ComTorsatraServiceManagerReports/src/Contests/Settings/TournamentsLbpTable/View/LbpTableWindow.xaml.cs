using System.Windows;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.TournamentsLbpTable.View
{
    /// <summary>
    /// The dialog editing the points table of a condition row.
    /// </summary>
    internal partial class LbpTableWindow : Window
    {
        public LbpTableWindow(LbpTableWindowViewModel viewModel)
        {
            InitializeComponent();
            viewModel.Open();
            viewModel.Closed += () => DialogResult = true;
            DataContext = viewModel;
        }
    }
}
