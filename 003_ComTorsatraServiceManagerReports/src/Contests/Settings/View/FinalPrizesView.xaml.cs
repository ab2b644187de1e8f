/*
 * Code-behind for the final prizes user control: its constructor only calls InitializeComponent to
 * build the layout declared in XAML, with no other logic.
 */
using System.Windows;
using System.Windows.Controls;
using Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View.Schedule;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.View
{
    /// <summary>
    /// Interaction logic for FinalPrizesView.xaml
    /// </summary>
    public partial class FinalPrizesView : UserControl
    {
        public FinalPrizesView()
        {
            InitializeComponent();
        }
    }
}
