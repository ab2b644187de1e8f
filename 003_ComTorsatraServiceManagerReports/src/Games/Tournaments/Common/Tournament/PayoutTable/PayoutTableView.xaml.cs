/*
 * Code-behind for the payout table grid. It refuses a focus move when the target row is null, or
 * when the row is a time-limited table while the view model has time-limited tables turned off. It
 * also marks mouse-wheel events as handled so they go no further.
 */
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid.LookUp;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
	public partial class PayoutTableView
	{
		public PayoutTableView()
		{
			InitializeComponent();
		}

		private void MyTableView_OnFocusedRowChanging(object sender, DevExpress.Xpf.Editors.EditValueChangingEventArgs e)
		{
			if (e.NewValue == null)
			{
				e.IsCancel = true;
				return;
			}

			var item = (PayoutTableItemViewModel) ((DevExpress.Xpf.Grid.RowData) e.NewValue).Row;
			var viewModel = (PayoutTablesViewModel) DataContext;

			var isTimeLimitedPayoutTable = PayoutTablesViewModel.IsTimeLimitedPayoutTable(item);
			e.IsCancel = !viewModel.TimeLimitedEnabled && isTimeLimitedPayoutTable;
		}

		private void UIElement_OnMouseWheel(object sender, MouseWheelEventArgs e)
		{
			e.Handled = true;
		}
	}
}
