/*
 * Adds an optional upper bound to the linked ranges list. The first range spans Min to Max, and
 * after a delete the last range's To is reset to Max so the list still ends there.
 */
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges
{
    public abstract class BaseMinMaxLinkedRangesViewModel<T> : LinkedRangesViewModel<T>
        where T : LinkedRangeItemViewModel
    {
        protected decimal? Max { get; }

        protected BaseMinMaxLinkedRangesViewModel(decimal min, decimal? max, int precision)
            : base(min, precision)
        {
            this.Max = max;
        }

        #region Overrides of LinkedRangesViewModel<T>

        protected override LinkedRange CreateFirstRequiredRange()
        {
            return new LinkedRange(this.Min, this.Max);
        }

        protected override void DeleteSelectedItems()
        {
            base.DeleteSelectedItems();

            // Relies on at least one item remaining, which the base ensures by never enabling
            // delete while the first item is selected.
            this.Items.Last().UpdateRangeTo(this.Max);
        }

        #endregion
    }
}
