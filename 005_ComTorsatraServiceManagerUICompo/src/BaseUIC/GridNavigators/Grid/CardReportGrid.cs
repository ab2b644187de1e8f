/*
 * Each time data binding finishes, sets every row's header to the card caption the view model
 * gives for that row's index.
 */
using System.Windows.Forms;

namespace Com.Torsatra.ServiceManager.UIComponents.BaseUIC.GridNavigators.Grid
{
    /// <summary>
    /// A report grid that heads each row with its object's card caption.
    /// </summary>
    public class CardReportGrid : ReportGrid
    {
        private CardReportViewModel viewModel;

        public void SetViewModel(CardReportViewModel viewModel)
        {
            this.viewModel = viewModel;
        }

        protected override void OnDataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            base.OnDataBindingComplete(sender, e);
            // Without a view model, the grid binds like a plain report grid and leaves its headers
            // alone.
            if (viewModel == null)
            {
                return;
            }

            foreach (DataGridViewRow row in DataGridView.Rows)
            {
                // Rows with no object at their index keep their old header value.
                if (viewModel.GetObject(row.Index) != null)
                {
                    row.HeaderCell.Value = viewModel.GetCardCaption(row.Index);
                }
            }
        }
    }
}
