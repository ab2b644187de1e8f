/*
 * Code-behind for the cash drop settings view; its constructor only loads the XAML-defined
 * content.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.View
{
    /// <summary>
    /// Interaction logic for CashDropView.xaml
    /// </summary>
    public partial class CashDropView : UserControl
    {
        public CashDropView()
        {
            InitializeComponent();
        }
    }
}
