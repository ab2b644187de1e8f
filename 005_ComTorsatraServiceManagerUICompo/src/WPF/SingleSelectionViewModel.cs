/*
 * Tracks a single SelectedItem within Items and offers commands to delete it or move it up or
 * down. Changing the selection or the collection re-queries all three commands, so their enabled
 * state follows the current position.
 */
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.General;
using Com.Torsatra.ServiceManager.Utils;
using DevExpress.Mvvm;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF {
    public abstract class SingleSelectionViewModel<T> : SelectionViewModel<T> where T : BaseViewModel {
        public DelegateCommand DeleteSelectedItemCommand { get; }
        public DelegateCommand MoveItemUpCommand { get; }
        public DelegateCommand MoveItemDownCommand { get; }

        private T selectedItem;
        public T SelectedItem {
            get => selectedItem;
            set {
                if (SetPropertyValue(ref selectedItem, value)) {
                    CheckCommands();
                }
            }
        }

        protected SingleSelectionViewModel() {
            DeleteSelectedItemCommand = new DelegateCommand(DeleteSelectedItem, EnableDeleteSelectedItem);
            MoveItemUpCommand = new DelegateCommand(MoveItemUp, EnableMoveItemUp);
            MoveItemDownCommand = new DelegateCommand(MoveItemDown, EnableMoveItemDown);
        }

        protected override void CheckCommands() {
            DeleteSelectedItemCommand.RaiseCanExecuteChanged();
            MoveItemDownCommand.RaiseCanExecuteChanged();
            MoveItemUpCommand.RaiseCanExecuteChanged();
        }

        private void DeleteSelectedItem() {
            // The replacement is computed while the item is still in the list. Example: with one
            // item the result is null, leaving nothing selected; otherwise the last item gives way
            // to PrevItem and any other item to NextItem.
            var newSelectedItem = GetSelectedItemAfterDelete(SelectedItem);
            Items.Remove(SelectedItem);
            SelectedItem = newSelectedItem;
        }

        private bool EnableDeleteSelectedItem() {
            return Items.Count > 0 && SelectedItem != null;
        }

        private T GetSelectedItemAfterDelete(T selectedItem) {
            if (Items.Count == 1) {
                return default;
            }

            if (Items.IsLast(selectedItem)) {
                return Items.PrevItem(selectedItem);
            }
            return Items.NextItem(selectedItem);
        }

        public void AddItems(IReadOnlyList<T> items) {
            // Null or empty input throws TorsatraException, so Items.First() has an item to
            // return.
            if (items == null || !items.Any()) {
                throw new TorsatraException("items cant be empty or null");
            }

            // Clearing the selection first keeps it from referring to a removed item while the
            // list is rebuilt.
            SelectedItem = null;
            Items.Clear();
            foreach (var item in items) {
                Items.Add(item);
            }
            SelectedItem = Items.First();
        }

        private void MoveItemUp() {
            // The selected object is captured before the move and assigned back to SelectedItem
            // afterwards.
            var selectedItem = SelectedItem;
            Items.MoveUp(selectedItem);
            SelectedItem = selectedItem;
        }

        private void MoveItemDown() {
            var selectedItem = SelectedItem;
            Items.MoveDown(selectedItem);
            SelectedItem = selectedItem;
        }

        private bool EnableMoveItemDown() {
            // With zero or one item, moving is disabled, and the count is tested before IsLast is
            // consulted.
            return Items.Count > 1 && !Items.IsLast(SelectedItem);
        }

        private bool EnableMoveItemUp() {
            return Items.Count > 1 && !Items.IsFirst(SelectedItem);
        }
    }
}
