/*
 * Code-behind for the fixed payout grid that converts the ticket-type column between enum values
 * and display names, both when cells are drawn and when rows are pasted from the clipboard. Each
 * conversion goes through the view model's ticket-type list.
 */
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Com.Torsatra.ServiceManager.Reports.Reports.Games.Tournaments.Common.PayoutTable.Fixed.View
{
    /// <summary>
    /// Interaction logic for FixedPayoutStructureView.xaml
    /// </summary>
    public partial class FixedPayoutStructureView
    {
        public FixedPayoutStructureView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the ticket-type column is handled; every other column keeps the grid's own display
        /// text.
        /// </summary>
        private void OnGridControlCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column.FieldName != nameof(FixedPayoutStructureItemViewModel.PayoutTicketType))
            {
                return;
            }

            var viewModel = (FixedPayoutStructureViewModel)((FrameworkElement)e.Source).DataContext;
            if (viewModel == null)
            {
                return;
            }

            // A null value resolves to the "not set" entry that the view model appends to its
            // list.
            var payoutTicketType = (PayoutTicketType?)e.Value;
            e.DisplayText = viewModel.GetPayoutTicketTypeName(payoutTicketType);
        }

        /// <summary>
        /// Accepts a pasted row that failed validation only when its single error concerns the
        /// ticket-type column, which the cell handler has already converted.
        /// </summary>
        private void OnTableViewClipboardRowPasting(object sender, ClipboardRowPastingEventArgs e)
        {
            if (e.IsValid)
            {
                return;
            }

            string errorText = e.ErrorText;
            if (string.IsNullOrEmpty(errorText))
            {
                return;
            }

            if (!errorText.Contains(FixedPayoutStructureItemViewModel.PayoutTicketTypeName))
            {
                return;
            }

            // One error line naming the ticket-type property means that is the only problem; more
            // lines mean other cells also failed, so the row stays rejected.
            var words = errorText.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 1)
            {
                return;
            }

            e.Cancel = false;
        }

        private void OnTableViewClipboardRowCellValuePasting(object sender, ClipboardRowCellValuePastingEventArgs e)
        {
            if (e.Column.FieldName != nameof(FixedPayoutStructureItemViewModel.PayoutTicketType))
            {
                return;
            }

            // The pasted text is matched by name through the view model; text that matches no
            // entry gives null.
            var viewModel = (FixedPayoutStructureViewModel)((TableView)sender).Grid.DataContext;
            var payoutTicketType = e.OriginalValue.ToString();
            e.Value = viewModel.GetPayoutTicketType(payoutTicketType);
            e.Cancel = false;
        }
    }
}
