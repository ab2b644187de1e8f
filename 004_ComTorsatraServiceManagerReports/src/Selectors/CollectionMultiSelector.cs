using System;
using System.Collections.Generic;
using System.Linq;
using Com.Torsatra.ServiceManager.UIComponents.BaseUIC.LayoutItems.Value.Choice;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// A choice of several values of a collection; with no values offered any value may be
    /// entered. None chosen means all.
    /// </summary>
    [Serializable]
    public class CollectionMultiSelector : ICloneable, IChoiceValue
    {
        private readonly List<object> items;
        private List<object> selectedItems = new List<object>();

        public CollectionMultiSelector(IEnumerable<object> items)
        {
            this.items = items.ToList();
        }

        public IReadOnlyList<object> Items => items;

        public IReadOnlyList<object> SelectedItems => selectedItems;

        /// <summary>
        /// Chooses the values; a value not offered throws when values are offered.
        /// </summary>
        public void Select(IEnumerable<object> values)
        {
            var chosen = values.Distinct().ToList();
            var unknown = items.Count == 0 ? null : chosen.FirstOrDefault(value => !items.Contains(value));
            if (unknown != null)
            {
                throw new ArgumentOutOfRangeException(nameof(values), unknown, "The value is not offered.");
            }

            selectedItems = chosen;
        }

        IReadOnlyDictionary<object, string> IChoiceValue.Offered => items.Distinct().ToDictionary(item => item, item => item.ToString());

        IReadOnlyList<object> IChoiceValue.Chosen => selectedItems;

        void IChoiceValue.Choose(IReadOnlyList<object> values) => Select(values);

        public object Clone()
        {
            var clone = (CollectionMultiSelector)MemberwiseClone();
            clone.selectedItems = selectedItems.ToList();
            return clone;
        }

        public override string ToString()
        {
            return string.Join(", ", selectedItems);
        }
    }
}
