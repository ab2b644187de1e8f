/*
 * Linked ranges view model bounded by Min and Max, where the first range starts at Min, the last
 * ends at Max, and neighbours are kept Step apart. Inserting after a range that already ends at
 * Max splits that range instead of adding after it. Shifting clamps a range to Max once it would
 * pass it. Validation rejects bounds above Max and any To that is not below the next range's To.
 */
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.Utils;
using System;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges.MinMax
{
    public abstract class MinMaxLinkedRangesViewModel<T> : BaseMinMaxLinkedRangesViewModel<T> where T : LinkedRangeItemViewModel
    {
        protected MinMaxLinkedRangesViewModel(decimal min, decimal max, int precision)
            : base(min, max, precision)
        {
        }
        /// <summary>
        /// A range ending at Max leaves no room after it, so the new item comes from Split instead
        /// of the base insert.
        /// </summary>
        protected override T InsertLinkedRangeItem(T currentItem)
        {
            if (currentItem.Range != null && currentItem.Range.To == Max)
                return Split(currentItem);
            return base.InsertLinkedRangeItem(currentItem);
        }
        /// <summary>
        /// Moves the item so it starts one Step after prevItem's To. For example, prev To 9, Step 1
        /// and item 12–15 give shift −2 and newFrom 10. If newFrom would reach Max, the item
        /// becomes Max–Max. A range whose To is missing or already at or above Max is not shifted.
        /// </summary>
        protected override void Shift(T item, T prevItem)
        {
            LinkedRange range = item.Range;
            decimal shift = prevItem.Range.To.GetValueOrDefault() + Step - range.From;
            decimal newFrom = range.From + shift;
            if (newFrom >= Max.GetValueOrDefault() && Max != null)
                item.UpdateRange(Max.GetValueOrDefault(), Max);
            else if (range.To < Max && (range.To != null && Max != null))
                item.ShiftRange(shift);
        }
        #region Event handling
        protected override void OnRangeChanged(T rangeItemViewModel)
        {
            // A null item or range leaves everything unchanged.
            LinkedRange range = rangeItemViewModel?.Range;
            if (range == null)
                return;
            // The first range is pinned to start at Min, and its To is raised to at least Min, so
            // Min 0 with To −3 gives 0–0. For any other range, the previous range is made to end
            // one Step before this From.
            if (Items.IsFirst(rangeItemViewModel))
            {
                T first = Items.First();
                first.UpdateRange(Min, Math.Max(Min, first.Range.To.GetValueOrDefault()));
            }
            else
                Items.PrevItem(rangeItemViewModel).UpdateRangeTo(range.From - Step);
            // The last range is pinned to end at Max, with From capped at Max. For any other
            // range, the next range is made to start one Step after this To.
            if (Items.IsLast(rangeItemViewModel))
            {
                T last = Items.Last();
                last.UpdateRange(Math.Min(Max.GetValueOrDefault(), last.Range.From), Max);
            }
            else
                Items.NextItem(rangeItemViewModel).UpdateRangeFrom(range.To.GetValueOrDefault() + Step);
        }

        #endregion
        #region Validation
        /// <summary>
        /// Besides the base checks, each range except the last must have a To strictly below the
        /// next range's To. For example, a To of 10 fails when the next range's To is also 10. A
        /// missing To on either side skips this check.
        /// </summary>
        protected override string ValidateRange(int index)
        {
            string error = base.ValidateRange(index);
            if (error != null)
                return error;
            LinkedRange range = GetRange(index);
            if (index < Items.Count - 1)
            {
                decimal? to = GetNextRange(index)?.To;
                if (range.To.GetValueOrDefault() >= to.GetValueOrDefault() && (range.To != null && to != null))
                    return string.Format("TO value must be less than {0} (TO value of next range).", to);
            }
            return null;
        }
        /// <summary>
        /// From must not exceed Max, and Max must be set.
        /// </summary>
        protected override bool ValidateFrom(LinkedRange range) =>
            base.ValidateFrom(range) && range.From <= Max.GetValueOrDefault() && Max != null;
        /// <summary>
        /// To must be set and not exceed Max, and Max must be set.
        /// </summary>
        protected override bool ValidateTo(LinkedRange range) =>
            base.ValidateTo(range) &&
            range.To.GetValueOrDefault() <= Max.GetValueOrDefault() &&
            (range.To != null && Max != null);
        #endregion
        /// <summary>
        /// Max, or 0 when unset, is the upper bound passed to the base validation.
        /// </summary>
        protected override decimal ValidationRangeTo => Max.GetValueOrDefault();
    }
}
