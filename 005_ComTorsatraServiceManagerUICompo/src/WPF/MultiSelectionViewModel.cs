/*
 * Keeps an ordered Items list and a SelectedItems collection that can hold several rows, with
 * commands to insert a new row and delete the selected ones. Any change to either collection
 * re-queries both commands. Subclasses supply new rows through CreateItem, and after an insert or
 * delete the selection moves to a row that still exists.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public abstract class MultiSelectionViewModel<T> : SelectionViewModel<T> where T : BaseViewModel {
        protected abstract T CreateItem();

        protected MultiSelectionViewModel() {
            InsertItemCommand = new DelegateCommand(InsertItem, InsertItemEnabled);
            DeleteSelectedItemsCommand = new DelegateCommand(DeleteSelectedItems, EnableDeleteSelectedItems);
            SelectedItems = new ObservableCollection<T>();
            SelectedItems.CollectionChanged += OnSelectedItemsCollectionChanged;
        }

        public DelegateCommand InsertItemCommand { get; }
        public DelegateCommand DeleteSelectedItemsCommand { get; }

        private ObservableCollection<T> selectedItems;
        public ObservableCollection<T> SelectedItems {
            get => selectedItems;
            private set => SetPropertyValue(ref selectedItems, value);
        }

        protected override void CheckCommands() {
            InsertItemCommand.RaiseCanExecuteChanged();
            DeleteSelectedItemsCommand.RaiseCanExecuteChanged();
        }

        private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            CheckCommands();
        }

        protected virtual void InsertItem() {
            // The anchor is the last item added to SelectedItems, which follows selection order
            // rather than list order. With nothing selected, the first row is used.
            T prevItem = null;
            if (SelectedItems.Any()) {
                prevItem = SelectedItems.Last();
            }
            var newItem = CreateItem();
            // An empty list takes the new item with Add, since there is no row to position it
            // against.
            if (Items.Any()) {
                if (prevItem == null) {
                    prevItem = Items.First();
                }
                Items.Insert(prevItem, newItem);
            }
            else {
                Items.Add(newItem);
            }
            // The new row then becomes the only selected row.
            SelectItem(newItem);
        }

        protected virtual bool InsertItemEnabled() {
            return true;
        }

        /// <summary>
        /// Replaces the selection with the given items, in their given order, skipping any that are
        /// not in Items.
        /// </summary>
        public void SelectItems(IReadOnlyList<T> items) {
            SelectedItems.Clear();
            foreach (var item in items) {
                if (Items.Contains(item)) {
                    SelectedItems.Add(item);
                }
            }
            CheckCommands();
        }

        /// <summary>
        /// An item not in the list is ignored and leaves the selection unchanged.
        /// </summary>
        protected void SelectItem(T item) {
            if (!Items.Contains(item)) {
                return;
            }
            SelectedItems.Clear();
            SelectedItems.Add(item);
        }

        public void AddItems(IReadOnlyList<T> items) {
            if (items == null) {
                throw new System.ArgumentNullException(nameof(items));
            }

            // The selection is cleared before Items, so it never points at rows being removed.
            // Each incoming row takes this model's read-only state. An empty list leaves both
            // collections empty, and then First throws InvalidOperationException.
            SelectedItems.Clear();
            Items.Clear();
            foreach (var item in items) {
                item.IsReadOnly = IsReadOnly;
                Items.Add(item);
            }
            SelectedItems.Add(Items.First());
        }

        protected virtual void DeleteSelectedItems() {
            // The replacement is chosen before removal because it depends on the positions of the
            // selected rows.
            var newSelectedItem = GetSelectedItemAfterDelete(SelectedItems);
            SelectedItems.ToList().ForEach(item => Items.Remove(item));
            SelectedItems.Clear();
            if (newSelectedItem != null) {
                SelectedItems.Add(newSelectedItem);
            }
            else if (Items.Any()) {
                SelectedItems.Add(Items.First());
            }
        }

        /// <summary>
        /// Uses first and last in list order, not selection order. Example: rows A B C D with B,C
        /// selected gives A; with A,B selected gives C; with all selected gives null. A null result
        /// makes the caller fall back to the first remaining row.
        /// </summary>
        private T GetSelectedItemAfterDelete(IReadOnlyList<T> selectedItems) {
            // Sorting by IndexOf puts the selected rows in list order. A row not present in Items
            // gets -1 and sorts first.
            var orderedSelectedItems = selectedItems.OrderBy(item => Items.IndexOf(item)).ToList();
            var firstSelectedItem = orderedSelectedItems.First();
            if (!Items.IsFirst(firstSelectedItem)) {
                return Items.PrevItem(firstSelectedItem);
            }
            var lastSelectedItem = orderedSelectedItems.Last();
            if (!Items.IsLast(lastSelectedItem)) {
                return Items.NextItem(lastSelectedItem);
            }

            return null;
        }

        /// <summary>
        /// With an empty selection, GetSelectedItemAfterDelete would throw at First, so the command
        /// is disabled then.
        /// </summary>
        protected virtual bool EnableDeleteSelectedItems() {
            return Items.Any() && SelectedItems.Any();
        }

        /// <summary>
        /// Indexes follow selection order, not list order. A selected item missing from Items gives
        /// -1.
        /// </summary>
        protected IReadOnlyList<int> GetSelectedIndexes() {
            return SelectedItems.Select(item => Items.IndexOf(item)).ToList();
        }
    }
}
