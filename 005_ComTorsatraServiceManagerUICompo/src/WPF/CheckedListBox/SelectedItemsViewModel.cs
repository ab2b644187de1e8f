/*
 * Keeps a list of checkable items and a list of selected keys in step, with a three-state
 * AllItemsSelected flag on top. Ticking an item rebuilds SelectedItems; setting SelectedItems
 * reticks the items and recomputes the flag; setting the flag to true or false rewrites
 * SelectedItems. The tickingItems field stops the second path from feeding back into the first.
 * Init must run before the rest, since it builds the items, subscribes to them and starts with all
 * selected. Callers then read and write the selection through GetSelectedItems and
 * SetSelectedItems, where an empty list stands for all items.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.CheckedListBox
{
    public class SelectedItemsViewModel<T> : BaseViewModel
    {
        #region Instance Fields

        /// <summary>
        /// null means some but not all items are selected; setting it to null leaves the selection
        /// as it is.
        /// </summary>
        private bool? allItemsSelected;

        private ObservableCollection<ItemViewModel<T>> items;

        private IReadOnlyList<T> selectedItems;

        /// <summary>
        /// True only while the SelectedItems setter writes IsSelected on each item, so
        /// OnItemPropertyChanged ignores those changes.
        /// </summary>
        private bool tickingItems;

        #endregion

        #region Properties

        public bool? AllItemsSelected
        {
            get
            {
                return this.allItemsSelected;
            }
            set
            {
                if (this.SetPropertyValue(ref this.allItemsSelected, value))
                {
                    this.SelectItems(value);
                }
            }
        }

        public ObservableCollection<ItemViewModel<T>> Items
        {
            get
            {
                return this.items;
            }
            set
            {
                this.SetPropertyValue(ref this.items, value);
            }
        }

        public IReadOnlyList<T> SelectedItems
        {
            get
            {
                return this.selectedItems;
            }
            set
            {
                if (this.SetPropertyValue(ref this.selectedItems, value))
                {
                    // The items' check marks follow the selection.
                    this.tickingItems = true;
                    foreach (var item in this.items ?? new ObservableCollection<ItemViewModel<T>>())
                    {
                        item.IsSelected = value != null && value.Contains(item.Key);
                    }

                    this.tickingItems = false;
                    // Only counts are compared. Example: with 3 items, 3 selected keys give true,
                    // 1 gives null, and none or a null list gives false.
                    this.AllItemsSelected = IsAllItemsSelected(value, this.Items);
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns an empty list when the flag is true or false, so all and none read the same;
        /// only a partial selection returns the keys themselves.
        /// </summary>
        public IReadOnlyList<T> GetSelectedItems()
        {
            if (this.AllItemsSelected != null)
            {
                return new List<T>();
            }

            return this.SelectedItems;
        }

        /// <summary>
        /// The reverse of GetSelectedItems: an empty list ticks every item through
        /// AllItemsSelected.
        /// </summary>
        public void SetSelectedItems(IReadOnlyList<T> items)
        {
            if (items.Any())
            {
                this.SelectedItems = items;
            }
            else
            {
                this.AllItemsSelected = true;
            }
        }

        #endregion

        #region Private Methods

        private void SelectItems(bool? allItemsSelected)
        {
            if (allItemsSelected == null)
            {
                return;
            }

            if (allItemsSelected.Value)
            {
                // Sets SelectedItems to every key, whose setter then ticks every item and sets the
                // flag back to true.
                this.SelectedItems = this.items.Select(itemViewModel => itemViewModel.Key).ToList();
            }
            else
            {
                this.SelectedItems = null;
            }
        }

        private static bool? IsAllItemsSelected(
            IReadOnlyList<T> selectedItems,
            IReadOnlyList<ItemViewModel<T>> items)
        {
            if (selectedItems == null || selectedItems.Count == 0)
            {
                return false;
            }

            if (selectedItems.Count == items.Count)
            {
                return true;
            }

            return null;
        }

        /// <summary>
        /// An item ticked or unticked in the list changes the selection; the selection ticking its
        /// items does not.
        /// </summary>
        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!this.tickingItems && e.PropertyName == nameof(ItemViewModel<T>.IsSelected))
            {
                // Rebuilds the selection from the ticked items in list order; the SelectedItems
                // setter then reticks them and recomputes AllItemsSelected.
                this.SelectedItems = this.items.Where(item => item.IsSelected).Select(item => item.Key).ToList();
            }
        }

        #endregion

        #region Public Methods

        public void Init(IReadOnlyDictionary<T, string> items)
        {
            this.Items = new ObservableCollection<ItemViewModel<T>>(
                items.Select(
                    pair => new ItemViewModel<T>(pair.Key, pair.Value, true, true)));
            foreach (var item in this.Items)
            {
                item.PropertyChanged += this.OnItemPropertyChanged;
            }

            // Must come after Items is set, as SelectItems reads the items to build the full
            // selection.
            this.AllItemsSelected = true;
        }

        #endregion
    }
}
