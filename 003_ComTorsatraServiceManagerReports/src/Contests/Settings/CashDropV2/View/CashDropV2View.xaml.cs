/*
 * Code-behind for the CashDropV2View user control; its constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDropV2.View
{
    public partial class CashDropV2View : UserControl
    {
        public CashDropV2View()
        {
            InitializeComponent();
        }
    }
}
