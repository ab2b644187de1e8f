/*
 * Code-behind for the high-combination settings control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.AccumulateLbpParameters.View
{
	public partial class HighCombinationView : UserControl
	{
		public HighCombinationView()
		{
			InitializeComponent();
		}
	}
}
