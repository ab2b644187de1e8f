/*
 * Code-behind for the report layout items view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Layout
{
    public partial class ReportLayoutItemsView : UserControl
    {
        public ReportLayoutItemsView()
        {
            InitializeComponent();
        }
    }
}
