/*
 * Hooks a grid view's row validation to LinkedRangeItemViewModel.ValidateRange, so a row is
 * accepted only when the item's range validation passes; it also stops the grid from handling
 * invalid rows on its own.
 */
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Grid;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges
{
    public class GridViewValidationRowBehavior : Behavior<GridViewBase>
    {
        #region Overrides of Behavior<in GridViewBase>

        protected override void OnAttached()
        {
            this.AssociatedObject.InvalidRowException += this.OnGridViewInvalidRowException;
            this.AssociatedObject.ValidateRow += this.OnGridViewValidateRow;
        }

        protected override void OnDetaching()
        {
            this.AssociatedObject.InvalidRowException -= this.OnGridViewInvalidRowException;
            this.AssociatedObject.ValidateRow -= this.OnGridViewValidateRow;
        }

        #endregion

        #region Non-Public methods

        private void OnGridViewInvalidRowException(object sender, InvalidRowExceptionEventArgs e)
        {
            // NoAction suppresses the grid's own handling of the invalid row.
            e.ExceptionMode = ExceptionMode.NoAction;
        }

        private void OnGridViewValidateRow(object sender, GridRowValidationEventArgs args)
        {
            var item = (LinkedRangeItemViewModel)args.Row;
            if (item == null)
            {
                return;
            }

            args.IsValid = item.ValidateRange();
            args.Handled = true;
            // A fixed placeholder; the detailed message comes from the item's RangeValidated
            // handler.
            args.ErrorContent = "Error";
        }

        #endregion
    }
}
