/*
 * Linked ranges view model whose first range starts at Min and whose last range is open-ended,
 * since the base receives null as the maximum. When a range changes, its neighbours are adjusted
 * so consecutive ranges are Step apart. The last range's upper bound is then cleared, and Shift
 * realigns the remaining ranges. Validation accepts a missing upper bound.
 */
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.Utils;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinInfinity
{
    public abstract class MinInfinityLinkedRangesViewModel<T> : BaseMinMaxLinkedRangesViewModel<T>
        where T : LinkedRangeItemViewModel
    {
        protected MinInfinityLinkedRangesViewModel(decimal min, int precision)
            : base(min, null, precision)
        {
        }
        #region Event handling
        /// <summary>
        /// A range with a set To is handled by the base. For an open-ended range, SetSingleRange is
        /// called on the current item and the new range starts one Step above its From. For
        /// example, From 5 with Step 1 gives a new range starting at 6.
        /// </summary>
        protected override LinkedRange CreateNextLinkedRange(T currentItem)
        {
            LinkedRange range = currentItem.Range;
            if (range == null)
                return null;
            if (range.To != null)
                return base.CreateNextLinkedRange(currentItem);
            currentItem.SetSingleRange();
            return new LinkedRange(range.From + Step);
        }
        protected override void OnRangeChanged(T rangeItemViewModel)
        {
            // For the first range, From is pinned to Min. If its To equals Max (null was passed as
            // the maximum), To is set one Step below the next range's From, or set back to Max
            // when it is the only range.
            if (Items.IsFirst(rangeItemViewModel))
            {
                T item = Items.First();
                if (item.Range.From != Min)
                    item.UpdateRangeFrom(Min);
                if (item.Range.To == Max)
                    if (Items.Count > 1)
                    {
                        T nextItem = Items.NextItem(item);
                        item.UpdateRangeTo(nextItem.Range.From - Step);
                    }
                    else
                        item.UpdateRangeTo(Max);
            }
            else
            {
                // For any other range, the previous range is made to end one Step below this
                // range's From. For example, From 10 with Step 1 makes the previous range end at
                // 9.
                LinkedRange range = rangeItemViewModel.Range;
                Items.PrevItem(rangeItemViewModel)
                    .UpdateRangeTo(range.From - Step);
            }
            // The last range is kept open by clearing its upper bound.
            if (Items.IsLast(rangeItemViewModel))
                Items.Last().UpdateRangeTo(null);
            Shift();
        }
        #endregion
        #region Validation
        /// <summary>
        /// A missing upper bound is always valid. Only a set To goes through the base check.
        /// </summary>
        protected override bool ValidateTo(LinkedRange range)
        {
            return range.To != null ? base.ValidateTo(range) : true;
        }
        #endregion
    }
}
