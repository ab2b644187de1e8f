/*
 * Code-behind for the cash drop payment details control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Contests.Settings.CashDrop.View
{
	internal partial class CashDropPaymentDetailsView : UserControl
	{
		public CashDropPaymentDetailsView()
		{
			InitializeComponent();
		}
	}
}
