using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// A choice of any items offered in named groups; it enumerates the chosen items.
    /// </summary>
    [Serializable]
    public abstract class GroupedMultiSelector<TGroup, TItem> : IEnumerable<TItem>, ICloneable, IChoiceValue
    {
        private Dictionary<TGroup, IReadOnlyList<TItem>> groups = new Dictionary<TGroup, IReadOnlyList<TItem>>();
        private List<TItem> selectedItems = new List<TItem>();

        /// <summary>
        /// The groups offered, each with its items.
        /// </summary>
        public IReadOnlyDictionary<TGroup, IReadOnlyList<TItem>> Groups => groups;

        public IReadOnlyList<TItem> SelectedItems => selectedItems;

        /// <summary>
        /// Offers the items; selected chooses all of them, or none.
        /// </summary>
        protected void Init(IReadOnlyDictionary<TGroup, IReadOnlyList<TItem>> items, bool selected)
        {
            groups = items.ToDictionary(group => group.Key, group => group.Value);
            selectedItems = selected ? AllItems().ToList() : new List<TItem>();
        }

        /// <summary>
        /// Chooses the items; an item not offered throws.
        /// </summary>
        public void Select(IEnumerable<TItem> items)
        {
            var chosen = items.ToList();
            var offered = AllItems().ToList();
            foreach (var item in chosen.Where(item => !offered.Contains(item)))
            {
                throw new ArgumentOutOfRangeException(nameof(items), item, "The item is not offered.");
            }

            selectedItems = offered.Where(chosen.Contains).ToList();
        }

        /// <summary>
        /// Whether every item offered is chosen.
        /// </summary>
        public virtual bool IsSelectedAll()
        {
            return AllItems().All(selectedItems.Contains);
        }

        /// <summary>
        /// A new, empty selector of the same kind, for Clone.
        /// </summary>
        protected abstract GroupedMultiSelector<TGroup, TItem> Create();

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => AllItems().Distinct().ToDictionary(item => (object)item, item => item.ToString());

        IReadOnlyList<object> IChoiceValue.Chosen => selectedItems.Cast<object>().ToList();

        void IChoiceValue.Choose(IReadOnlyList<object> values) => Select(values.Cast<TItem>());

        public object Clone()
        {
            var copy = Create();
            copy.groups = groups.ToDictionary(group => group.Key, group => group.Value);
            copy.selectedItems = selectedItems.ToList();
            return copy;
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return selectedItems.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private IEnumerable<TItem> AllItems()
        {
            return groups.Values.SelectMany(items => items);
        }
    }
}
