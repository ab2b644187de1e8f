/*
 * A WPF user control whose code only loads the layout its XAML defines, through
 * InitializeComponent in the constructor.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.MissionBased.View
{
    /// <summary>
    /// Interaction logic for MissionBasedView.xaml
    /// </summary>
    public partial class MissionBasedView : UserControl
    {
        public MissionBasedView()
        {
            InitializeComponent();
        }
    }
}
