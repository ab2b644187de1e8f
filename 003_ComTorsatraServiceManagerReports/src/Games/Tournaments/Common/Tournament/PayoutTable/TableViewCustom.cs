/*
 * Grid table view that sends every FocusedRowHandle change through a coercion callback. The
 * callback raises FocusedRowChanging first so a handler can refuse the move; a refused move keeps
 * the current handle.
 */
using System;
using System.Windows;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.Tournament.PayoutTable
{
	using DevExpress.Xpf.Editors;
	using DevExpress.Xpf.Grid;
	public class TableViewCustom : TableView

	{
		static TableViewCustom()
		{
			FocusedRowHandleProperty.OverrideMetadata(typeof(TableViewCustom),
				new FrameworkPropertyMetadata(int.MinValue, null,
					(d, e) => ((TableViewCustom) d).CoerceFocusedRowHandle((int) e)));
		}

		public event EventHandler<EditValueChangingEventArgs> FocusedRowChanging;

		private object CoerceFocusedRowHandle(int value)
		{
			var oldRowControl = GetRowElementByRowHandle(value);
			object oldRow = null;
			if (oldRowControl != null)
				oldRow = oldRowControl.DataContext;

			// The proposed row's DataContext becomes NewValue. It is null when no row element
			// exists for that handle.
			EditValueChangingEventArgs f = new EditValueChangingEventArgs(DataControl.CurrentItem, oldRow);
			FocusedRowChanging?.Invoke(this, f);

			return f.IsCancel ? FocusedRowHandle : value;
		}
	}
}
