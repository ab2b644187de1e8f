using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// A choice of any values of a list, such as the statuses of a dictionary, each shown by its
    /// name.
    /// </summary>
    [Serializable]
    public class ListSelector : ICloneable, IChoiceValue
    {
        private readonly Dictionary<object, string> items;
        private List<object> selectedItems;

        /// <summary>
        /// Offers the items; selectAll chooses all of them, or none.
        /// </summary>
        public ListSelector(IEnumerable<KeyValuePair<object, string>> items, bool selectAll)
        {
            this.items = items.ToDictionary(item => item.Key, item => item.Value);
            selectedItems = selectAll ? this.items.Keys.ToList() : new List<object>();
        }

        /// <summary>
        /// The values offered with their names.
        /// </summary>
        public IReadOnlyDictionary<object, string> Items => items;

        public IReadOnlyList<object> SelectedItems => selectedItems;

        /// <summary>
        /// Chooses the values; a value not offered throws.
        /// </summary>
        public void Select(IEnumerable<object> values)
        {
            var chosen = values.ToList();
            foreach (var value in chosen.Where(value => !items.ContainsKey(value)))
            {
                throw new ArgumentOutOfRangeException(nameof(values), value, "The value is not offered.");
            }

            selectedItems = chosen;
        }

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => items;

        IReadOnlyList<object> IChoiceValue.Chosen => selectedItems;

        void IChoiceValue.Choose(IReadOnlyList<object> values) => Select(values);

        public object Clone()
        {
            var copy = new ListSelector(items, false);
            copy.selectedItems = selectedItems.ToList();
            return copy;
        }

        public override string ToString()
        {
            return string.Join(", ", selectedItems.Select(value => items[value]));
        }
    }
}
