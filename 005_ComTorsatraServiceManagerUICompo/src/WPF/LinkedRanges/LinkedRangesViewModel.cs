/*
 * Keeps an ordered list of numeric ranges that link end to start: each From is the previous To
 * plus Step, where Step is one unit at the given precision. Insert, split, merge and delete
 * reshape the list and then re-link the neighbours. Validation runs per row through the
 * RangeValidated event, which this class subscribes to as items are added. Subclasses supply the
 * first range for an empty list and react in OnRangeChanged once an edited row passes validation.
 * Selection, the Items collection and the command plumbing come from MultiSelectionViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Com.Torsatra.ServiceManager.BizLogic.LinkedRanges;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Validation;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.LinkedRanges
{
    public abstract class LinkedRangesViewModel<T> : MultiSelectionViewModel<T>
        where T : LinkedRangeItemViewModel
    {
        #region Constructors

        protected LinkedRangesViewModel(decimal min, int precision)
        {
            this.Min = min;
            // Example: precision 2 gives Math.Pow(10, -2) = 0.01, so a To of 10 is followed by a
            // From of 10.01; precision 0 gives a step of 1.
            this.Step = new decimal(Math.Pow(10d, -precision));
            this.RangeItemValidatedCommand = new DelegateCommand<T>(this.OnRangeItemValidatedCommand);
            this.SplitSelectedRangeCommand = new DelegateCommand(this.Split, this.IsSplitEnabled);
            this.MergeSelectedRangesCommand = new DelegateCommand(this.Merge, this.IsMergeEnabled);
        }

        #endregion

        #region Properties

        public System.Windows.Input.ICommand RangeItemValidatedCommand { get; }

        public DelegateCommand SplitSelectedRangeCommand { get; }

        public DelegateCommand MergeSelectedRangesCommand { get; }

        protected decimal Min { get; }

        protected decimal Step { get; }

        #endregion

        #region Override Methods

        protected override bool EnableDeleteSelectedItems()
        {
            // The first item can never be deleted, so the list never loses its starting range.
            return base.EnableDeleteSelectedItems() && !this.SelectedItems.Contains(this.Items.First());
        }

        protected override void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // Subscribing here lets each row ask this list to check it against its
                    // neighbours; removed rows are unhooked below so they no longer call back.
                    foreach (var item in e.NewItems.Cast<LinkedRangeItemViewModel>())
                    {
                        item.RangeValidated += this.OnRangeValidated;
                    }

                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (var item in e.OldItems.Cast<LinkedRangeItemViewModel>())
                    {
                        item.RangeValidated -= this.OnRangeValidated;
                    }

                    break;
            }

            base.OnItemsCollectionChanged(sender, e);
        }

        protected override void CheckCommands()
        {
            base.CheckCommands();

            // Split and merge depend on the selection, so their enabled state is refreshed along
            // with the base commands.
            this.SplitSelectedRangeCommand.RaiseCanExecuteChanged();
            this.MergeSelectedRangesCommand.RaiseCanExecuteChanged();
        }

        protected override void InsertItem()
        {
            T item;
            if (this.Items.Any())
            {
                // The new range is anchored on the last selected item, or on the last item when
                // nothing is selected.
                var selectedItem = this.SelectedItems.Any()
                    ? this.SelectedItems.Last()
                    : this.Items.Last();

                item = this.InsertLinkedRangeItem(selectedItem);
            }
            else
            {
                // An empty list gets the subclass's first range instead of a linked one.
                item = this.CreateItem();
                item.Range = this.CreateFirstRequiredRange();
                this.Items.Add(item);
            }

            if (item != null)
            {
                this.SelectItem(item);
            }
        }

        protected virtual T InsertLinkedRangeItem(T currentItem)
        {
            var item = this.CreateItem();
            item.Range = this.CreateNextLinkedRange(currentItem);
            this.Items.Insert(currentItem, item);

            // Re-links every item after the insertion so the later ranges move to follow the new
            // one.
            this.Shift();

            return item;
        }

        protected virtual LinkedRange CreateNextLinkedRange(T currentItem)
        {
            var currentRange = currentItem.Range;
            if (currentRange == null)
            {
                return null;
            }

            // Example: a current To of 10 with Step 1 gives a new range starting at 11; a null To
            // counts as 0, giving 1.
            return new LinkedRange(currentRange.To.GetValueOrDefault() + this.Step);
        }

        #endregion

        #region Split

        private bool IsSplitEnabled()
        {
            if (this.SelectedItems.Count != 1)
            {
                return false;
            }

            var selectedItemRange = this.SelectedItems.First().Range;
            if (selectedItemRange == null)
            {
                return false;
            }

            // A range whose From equals its To has no room to split; an open range always does.
            return selectedItemRange.To == null
                   || selectedItemRange.From < selectedItemRange.To;
        }

        private void Split()
        {
            this.Split(this.SelectedItems.LastOrDefault());
        }

        protected T Split(T selectedItem)
        {
            var selectedRange = selectedItem?.Range;
            if (selectedRange == null || selectedRange.From == selectedRange.To)
            {
                return default(T);
            }

            var item = this.CreateItem();
            // Example: 5–10 with Step 1 becomes 5–5 on the selected item and 6–10 on the new one.
            item.Range = new LinkedRange(selectedRange.From + this.Step, selectedRange.To);

            selectedItem.UpdateRangeTo(selectedRange.From);

            this.Items.Insert(selectedItem, item);

            return item;
        }

        #endregion

        #region Shift

        protected void Shift()
        {
            // Starts at 1 because the first item has no predecessor; pairs with a null item or
            // range are skipped.
            for (var index = 1; index < this.Items.Count; index++)
            {
                var item = this.Items[index];
                var prevItem = this.GetPrevItem(index);
                if (item == null || prevItem == null || item.Range == null || prevItem.Range == null)
                {
                    continue;
                }

                this.Shift(item, prevItem);
            }
        }

        protected virtual void Shift(T item, T prevItem)
        {
            var prevRange = prevItem.Range;
            if (!prevRange.To.HasValue)
            {
                // An open previous range is first closed with SetSingleRange, as a To is needed to
                // place the next From.
                prevItem.SetSingleRange();
                prevRange = prevItem.Range;
            }

            // Example: previous To 10, Step 1 and item From 15 give a shift of -4, moving the item
            // to start at 11.
            var shift = prevRange.To.GetValueOrDefault() + this.Step - item.Range.From;
            item.ShiftRange(shift);
        }

        #endregion

        #region Validate And Validated

        private ValidationError OnRangeValidated(LinkedRangeItemViewModel item)
        {
            // Returning null for an item not in the list means no error.
            var index = this.Items.IndexOf((T)item);
            if (index < 0)
            {
                return null;
            }

            var error = this.ValidateRange(index);
            if (error != null)
            {
                // Esc cancels the grid edit, which restores the backup taken in BeginEdit.
                error += "\nTo undo changes press Esc.";
                return new ValidationError(error, false);
            }

            return null;
        }

        /// <summary>
        /// Used only in the error text as a sample range; with Min 0 and Step 0.01 the text shows
        /// '0', '0 – 0.01'.
        /// </summary>
        protected virtual decimal ValidationRangeTo => this.Min + this.Step;

        protected virtual string ValidateRange(int index)
        {
            var range = this.GetRange(index);

            if (range == null || !this.ValidateMinMax(range))
            {
                return $"The value must be a number or range of numbers " +
                       $"('{this.Min}', '{this.Min} – {this.ValidationRangeTo}').";
            }

            var to = range.To;
            // With a null To the lifted comparison is false, so an open range passes this check.
            if (range.From > to)
            {
                return $"FROM value must be less than or equal to {to} (TO value of the range).";
            }

            if (index > 0)
            {
                var previousItem = this.GetPrevRange(index);
                if (previousItem == null)
                {
                    return null;
                }

                var previousFrom = new decimal?(previousItem.From);
                // FROM must rise strictly; a value equal to the previous FROM is an error.
                if (range.From <= previousFrom)
                {
                    return $"FROM value must be greater than {previousFrom} (FROM value of previous range).";
                }
            }

            return null;
        }

        private bool ValidateMinMax(LinkedRange range)
        {
            return this.ValidateFrom(range) && this.ValidateTo(range);
        }

        protected virtual bool ValidateFrom(LinkedRange range)
        {
            return range.From >= this.Min;
        }

        protected virtual bool ValidateTo(LinkedRange range)
        {
            // Subclasses may override this; here a null To makes the lifted comparison false.
            return range.To >= this.Min;
        }

        #endregion

        private void OnRangeItemValidatedCommand(T rangeItemViewModel)
        {
            // The subclass hears of the change only after the row passes validation.
            if (rangeItemViewModel.ValidateRange())
            {
                this.OnRangeChanged(rangeItemViewModel);
            }
        }

        #region Merge

        private bool IsMergeEnabled()
        {
            return this.SelectedItems.Count > 1;
        }

        private void Merge()
        {
            if (this.SelectedItems.Count < 2)
            {
                return;
            }

            var selectedIndexes = this.GetSelectedIndexes();
            var min = selectedIndexes.Min();
            var max = selectedIndexes.Max();

            var minItem = this.Items[min];
            var maxItem = this.Items[max];

            // The merged range keeps the first selected From and takes the last selected To.
            minItem.UpdateRangeTo(maxItem.Range.To);

            // Removes backwards so the remaining indexes stay valid; items between the two ends go
            // too, selected or not. Example: indexes 1 and 3 remove items 3 and then 2.
            for (var i = max; i > min; i--)
            {
                this.Items.RemoveAt(i);
            }

            this.SelectedItems.Clear();
        }

        #endregion

        #region Override Methods

        protected override void DeleteSelectedItems()
        {
            base.DeleteSelectedItems();
            for (var index = 1; index < this.Items.Count; index++)
            {
                var item = this.Items[index];
                var prevItemRange = this.GetPrevRange(index);

                // Re-links each From to the previous To plus Step and keeps each To, closing the
                // gaps left by the deleted rows.
                item.UpdateRangeFrom(prevItemRange.To.GetValueOrDefault() + this.Step);
            }
        }

        protected LinkedRange GetRange(int index)
        {
            return this.Items[index].Range;
        }

        private T GetPrevItem(int index)
        {
            return this.Items[index - 1];
        }

        private LinkedRange GetPrevRange(int index)
        {
            var prevItem = this.GetPrevItem(index);
            return prevItem.Range;
        }

        protected LinkedRange GetNextRange(int index)
        {
            // The caller must ensure index + 1 is within the list.
            return this.Items[index + 1].Range;
        }

        #endregion

        /// <summary>
        /// Used by InsertItem when the list is empty.
        /// </summary>
        protected abstract LinkedRange CreateFirstRequiredRange();

        /// <summary>
        /// Called after a row edited in the grid passes validation.
        /// </summary>
        protected abstract void OnRangeChanged(T rangeItemViewModel);
    }
}
