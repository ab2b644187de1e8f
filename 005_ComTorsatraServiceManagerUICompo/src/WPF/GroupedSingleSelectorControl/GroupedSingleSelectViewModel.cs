using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedSingleSelectorControl {
    /// <summary>
    /// A single choice among items shown in named groups; the choice is the item's key.
    /// </summary>
    public class GroupedSingleSelectViewModel<T> : BaseValidateViewModel {
        private IReadOnlyList<TreeItemViewModel<T>> groups = new TreeItemViewModel<T>[0];
        private TreeItemViewModel<T> selectedItem;

        /// <summary>
        /// Raised with the chosen key whenever the choice changes.
        /// </summary>
        public event Action<T> SelectedItemChanged;

        /// <summary>
        /// The groups in the order they were given, each with its items.
        /// </summary>
        public IReadOnlyList<TreeItemViewModel<T>> Groups {
            get => groups;
            private set => SetPropertyValue(ref groups, value);
        }

        /// <summary>
        /// The items of all groups, group after group.
        /// </summary>
        public IEnumerable<TreeItemViewModel<T>> AllItems => Groups.SelectMany(group => group.Children);

        /// <summary>
        /// The chosen item; a group cannot be chosen.
        /// </summary>
        public TreeItemViewModel<T> SelectedItem {
            get => selectedItem;
            set {
                if (value != null && value.IsGroup) {
                    return;
                }

                if (SetPropertyValue(ref selectedItem, value)) {
                    OnPropertyChanged(nameof(SelectedKey));
                    SelectedItemChanged?.Invoke(SelectedKey);
                }
            }
        }

        /// <summary>
        /// The key of the chosen item, default when none is chosen. Setting a key no item has
        /// clears the choice.
        /// </summary>
        public T SelectedKey {
            get => selectedItem == null ? default : selectedItem.Key;
            set => SelectedItem = AllItems.FirstOrDefault(item => EqualityComparer<T>.Default.Equals(item.Key, value));
        }

        /// <summary>
        /// Fills the groups with items made by createItem; the choice is cleared.
        /// </summary>
        public void Init(IReadOnlyDictionary<string, IReadOnlyList<T>> items, Func<T, TreeItemViewModel<T>> createItem) {
            ClearSelection();
            Groups = items.Select(group => new TreeItemViewModel<T>(group.Key, group.Value.Select(createItem).ToList())).ToList();
        }

        /// <summary>
        /// Fills the groups with items shown by the texts given for their keys; the choice is
        /// cleared.
        /// </summary>
        public void Init(IReadOnlyDictionary<string, IReadOnlyDictionary<T, string>> items) {
            ClearSelection();
            Groups = items.Select(group => new TreeItemViewModel<T>(group.Key, group.Value.Select(item => new TreeItemViewModel<T>(item.Key, item.Value)).ToList())).ToList();
        }

        /// <summary>
        /// Clears the choice without raising SelectedItemChanged: the handlers take a chosen key.
        /// </summary>
        private void ClearSelection() {
            if (selectedItem != null) {
                selectedItem = null;
                OnPropertyChanged(nameof(SelectedItem));
                OnPropertyChanged(nameof(SelectedKey));
            }
        }

        /// <summary>
        /// Chooses the first item of the first group that has one.
        /// </summary>
        public void SelectFirst() {
            SelectedItem = AllItems.FirstOrDefault();
        }
    }
}
