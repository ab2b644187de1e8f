/*
 * Hosts a list of report layout cards; the list view model is injected and set as DataContext.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public partial class ReportLayoutsListView : UserControl
    {
        public ReportLayoutsListView(ReportLayoutsListViewModel reportLayoutsListViewModel)
        {
            InitializeComponent();
            DataContext = reportLayoutsListViewModel;
        }
    }
}
