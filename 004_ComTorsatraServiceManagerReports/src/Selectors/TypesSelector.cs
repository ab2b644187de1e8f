using System;
using System.Collections.Generic;
using System.Linq;

namespace Com.Torsatra.ServiceManager.ReportsBase.Selectors
{
    /// <summary>
    /// A choice of one value of a dictionary, such as a status or a country, shown by its name;
    /// where empty is allowed no value may be chosen.
    /// </summary>
    [Serializable]
    public class TypesSelector : ICloneable
    {
        private readonly Dictionary<object, string> items;
        private object selected;

        public TypesSelector(IEnumerable<KeyValuePair<object, string>> items, object selected, bool allowEmpty)
        {
            this.items = items.ToDictionary(item => item.Key, item => item.Value);
            AllowEmpty = allowEmpty;
            // What the server sent is kept as it is, even a value its dictionary lacks.
            this.selected = selected;
        }

        /// <summary>
        /// The values offered with their names.
        /// </summary>
        public IReadOnlyDictionary<object, string> Items => items;

        public bool AllowEmpty { get; }

        /// <summary>
        /// The chosen value; a value not offered, or none where one is needed, throws.
        /// </summary>
        public object Selected
        {
            get { return selected; }
            set
            {
                if (value == null ? !AllowEmpty : !items.ContainsKey(value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value), value, "The value is not offered.");
                }

                selected = value;
            }
        }

        /// <summary>
        /// The name of the chosen value, or the value itself when the dictionary lacks it; null for
        /// none.
        /// </summary>
        public string Value => selected == null ? null : items.TryGetValue(selected, out var name) ? name : selected.ToString();

        /// <summary>
        /// The name of the chosen value, as Value gives it.
        /// </summary>
        public string GetCurrentItemText => Value;

        public object Clone()
        {
            return new TypesSelector(items, selected, AllowEmpty);
        }

        public override string ToString()
        {
            return Value ?? string.Empty;
        }
    }
}
