/*
 * Linked ranges view model with only a lower bound. The first required range is built from Min.
 * When a range changes, either the first range is re-pinned to Min, or the previous range is made
 * to end one Step before the changed range's From. Shift then realigns the remaining ranges.
 */
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.Utils;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinOptional
{
    public abstract class MinOptionalLinkedRangesViewModel<T> : LinkedRangesViewModel<T> where T : LinkedRangeItemViewModel
    {
        protected MinOptionalLinkedRangesViewModel(decimal min, int precision) : base(min, precision)
        {
        }
        #region Event handling
        protected override LinkedRange CreateFirstRequiredRange()
        {
            return new LinkedRange(Min);
        }
        protected override void OnRangeChanged(T rangeItemViewModel)
        {
            if (Items.IsFirst(rangeItemViewModel))
                Items.First().UpdateRangeFrom(Min);
            else
            {
                // For example, a changed range starting at 20 with Step 1 makes the previous range
                // end at 19.
                LinkedRange range = rangeItemViewModel.Range;
                Items.PrevItem(rangeItemViewModel)
                    .UpdateRangeTo(range.From - Step);
            }
            Shift();
        }
        #endregion
    }
}
