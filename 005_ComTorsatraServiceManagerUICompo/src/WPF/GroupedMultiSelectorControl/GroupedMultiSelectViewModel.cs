using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.WPF.Items;

namespace Com.Torsatra.ServiceManager.UIComponents.WPF.GroupedMultiSelectorControl {
    /// <summary>
    /// A choice of any items shown in named groups, such as the sites grouped by domain, each item
    /// with its check mark; the choice is the checked items' keys.
    /// </summary>
    public class GroupedMultiSelectViewModel<T> : BaseValidateViewModel {
        private IReadOnlyList<KeyValuePair<string, IReadOnlyList<ItemViewModel<T>>>> groups = new KeyValuePair<string, IReadOnlyList<ItemViewModel<T>>>[0];

        /// <summary>
        /// The groups by name with their items, in the order they were given.
        /// </summary>
        public IReadOnlyList<KeyValuePair<string, IReadOnlyList<ItemViewModel<T>>>> Groups {
            get => groups;
            private set => SetPropertyValue(ref groups, value);
        }

        /// <summary>
        /// The items of all groups, group after group.
        /// </summary>
        public IEnumerable<ItemViewModel<T>> AllItems => Groups.SelectMany(group => group.Value);

        /// <summary>
        /// The keys of the checked items; setting checks exactly the items with the keys given
        /// (none for null).
        /// </summary>
        public IReadOnlyList<T> SelectedKeys {
            get => AllItems.Where(item => item.IsSelected).Select(item => item.Key).ToList();
            set {
                var keys = value ?? new T[0];
                foreach (var item in AllItems) {
                    item.IsSelected = keys.Contains(item.Key);
                }
                OnSelectionChanged();
            }
        }

        /// <summary>
        /// Fills the groups with an item per key, shown by the key; none is checked.
        /// </summary>
        public void Init(IReadOnlyDictionary<string, IReadOnlyList<T>> items) {
            foreach (var item in AllItems) {
                item.PropertyChanged -= OnItemChanged;
            }
            Groups = (items ?? new Dictionary<string, IReadOnlyList<T>>())
                .Select(group => new KeyValuePair<string, IReadOnlyList<ItemViewModel<T>>>(
                    group.Key, group.Value.Select(key => new ItemViewModel<T>(key, key?.ToString())).ToList()))
                .ToList();
            foreach (var item in AllItems) {
                item.PropertyChanged += OnItemChanged;
            }
            OnSelectionChanged();
        }

        public void SelectAll() {
            SelectedKeys = AllItems.Select(item => item.Key).ToList();
        }

        private void OnItemChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == nameof(ItemViewModel<T>.IsSelected)) {
                OnSelectionChanged();
            }
        }

        private void OnSelectionChanged() {
            OnPropertyChanged(nameof(SelectedKeys));
            Validate(nameof(SelectedKeys));
        }
    }
}
